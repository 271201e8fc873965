/*
 * Builds the web host and registers the four services as scoped, so within one request every
 * service asking for ICommonService gets the same instance. Then it maps attribute-routed
 * controllers and runs.
 */
using Briveto.Alvonor.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddScoped<ICommonService, CommonService>();
builder.Services.AddScoped<IUserAppService, UserAppService>();
builder.Services.AddScoped<IMasterService, MasterService>();
builder.Services.AddScoped<IMnvService, MnvService>();
builder.Services.AddControllers();

var app = builder.Build();
app.MapControllers();
app.Run();
