using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Npgsql;
using System;
using System.Data;

namespace Briveto.Alvonor.Services
{
    public class CommonService : ICommonService
    {
        private readonly string connectionString;
        private readonly ILogger<CommonService> logger;

        public CommonService(IConfiguration Configuration, ILogger<CommonService> Logger)
        {
            connectionString = Configuration.GetConnectionString("Alvonor");
            logger = Logger;
        }

        /// <summary>
        /// A new, unopened connection from the configured connection string.
        /// </summary>
        public IDbConnection DbConnection()
        {
            return new NpgsqlConnection(connectionString);
        }

        /// <summary>
        /// Logs the error under the name of the operation and returns its message for the caller.
        /// </summary>
        public string GetErrorMessage(string Name, Exception ex)
        {
            logger.LogError(ex, "{Name} gagal", Name);
            return ex.Message;
        }

        public DateTime GetCurrdate()
        {
            return DateTime.Now;
        }
    }
}
