/*
 * Base for API tests. It provides one shared in-process host on the test database, a new HTTP
 * client for each test, and helpers that post requests, read ResponseModel envelopes, run raw SQL
 * and seed regions and staff. Each test's constructor truncates the tables first, and xUnit runs
 * one collection's tests one after another, so tests in the api collection don't see each other's
 * rows.
 */
using Briveto.Alvonor.Models.UserApp;
using Briveto.Alvonor.Services;
using Dapper;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using System.Net.Http;
using System.Net.Http.Json;

namespace Briveto.Alvonor.Tests
{
    /// <summary>
    /// The real program, in-process, on the database that `db/setup.sh alvonor_test --fresh` makes.
    /// </summary>
    public class ApiFixture : WebApplicationFactory<Program>
    {
        public const string ConnectionString = "Host=127.0.0.1;Port=5432;Database=alvonor_test;Username=postgres;Password=postgres";

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // CommonService reads GetConnectionString("Alvonor"), which is this key, so the host's
            // services use the test database.
            builder.UseSetting("ConnectionStrings:Alvonor", ConnectionString);
        }
    }

    /// <summary>
    /// One ApiFixture is built for all classes in the api collection, so the host starts only once.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture>
    {
    }

    /// <summary>
    /// Each test starts on empty tables.
    /// </summary>
    [Collection("api")]
    public abstract class ApiTest
    {
        protected const string W = "/api/MasterWilOrgs/";
        protected const string M = "/api/Mnvs/";
        private readonly ApiFixture api;
        private readonly HttpClient client;

        protected ApiTest(ApiFixture Api)
        {
            api = Api;
            client = api.CreateClient();
            // restart identity resets the id sequences, so the first rows added in a test get id
            // 1, as AddWilayah's fixed ids expect; cascade also empties any table holding foreign
            // keys to these.
            Sql("truncate wil.tb_provinsi, org.tb_jabatan, public.tb_user, mnv.tb_jenis_lokpri, mnv.tb_jenis_variabel,"
                + " mnv.tb_bobot_kecukupan, mnv.tb_bobot_ketersediaan, mnv.tb_bobot_kondisi restart identity cascade");
        }

        /// <summary>
        /// Each access resolves from a new scope, so a test can call a service directly, without
        /// HTTP, and without sharing scoped instances with another call.
        /// </summary>
        protected IMasterService Master => api.Services.CreateScope().ServiceProvider.GetRequiredService<IMasterService>();

        protected ResponseModel<T> Get<T>(string url)
        {
            return client.GetFromJsonAsync<ResponseModel<T>>(url).GetAwaiter().GetResult();
        }

        protected ResponseModel<T> Post<T>(string url, object body = null)
        {
            var response = client.PostAsJsonAsync(url, body).GetAwaiter().GetResult();
            return response.Content.ReadFromJsonAsync<ResponseModel<T>>().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Posts and returns the answer's message: "" on success.
        /// </summary>
        protected string Post(string url, object body = null)
        {
            var response = Post<object>(url, body);
            // Checks that the envelope is consistent: success exactly when the message is empty.
            Assert.Equal(string.IsNullOrEmpty(response.ReturnMessage), response.IsSuccess);
            return response.ReturnMessage;
        }

        protected T Sql<T>(string sql, object param = null)
        {
            using var con = new NpgsqlConnection(ApiFixture.ConnectionString);
            // Opens its own connection per call and returns the first column of the first row.
            return con.ExecuteScalar<T>(sql, param);
        }

        protected void Sql(string sql, object param = null)
        {
            Sql<object>(sql, param);
        }

        /// <summary>
        /// A province, a regency and sub-districts 1 to count, each with an address and
        /// coordinates, and the positions Camat (1) and Sekcam (2).
        /// </summary>
        protected void AddWilayah(int count = 2)
        {
            Assert.Equal("", Post(W + "AddProvinsi?Kode=11&Nama=Aceh"));
            Assert.Equal("", Post(W + "AddKabupaten?IdProvinsi=1&Kode=1101&Nama=Simeulue"));
            for (int i = 1; i <= count; i++)
            {
                // For i = 1 this sends Kode K1 and the coordinates 96.1 and 2.1; from i = 10 the
                // decimal text repeats earlier values, since 96.10 is 96.1.
                Assert.Equal("", Post(W + $"AddKecamatan?IdKabupaten=1&Kode=K{i}&Nama=Kec{i}&Alamat=Jalan{i}&Longitude=96.{i}&Latitude=2.{i}"));
            }
            Assert.Equal("", Post(W + "AddJabatan?Kode=C&Nama=Camat"));
            Assert.Equal("", Post(W + "AddJabatan?Kode=S&Nama=Sekcam"));
        }

        protected string AddPegawai(string Username, int IdJabatan, int IdKecamatan, string MiddleName = null, string LastName = "Putri")
        {
            // The anonymous object matches PegawaiModel's fields. For Username "u1", FileImage
            // becomes "u1.png" and the email is the username plus the fixed domain.
            return Post(W + "AddPegawaiKecamatan", new
            {
                Username,
                Password = "rahasia",
                FirstName = "Ana",
                MiddleName,
                LastName,
                Email = Username + "@mail.id",
                FileImage = Username + ".png",
                IdJabatan,
                IdKecamatan
            });
        }
    }
}
