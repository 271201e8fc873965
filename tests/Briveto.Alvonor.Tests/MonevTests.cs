/*
 * Exercises the questionnaire flow end to end over HTTP. The constructor seeds regions, two
 * employees and a small assessment template through the master service. Each test then creates a
 * questionnaire with AddMonev, answers it with AddJawaban, or reads the GetMonevSpasial dashboard.
 * AddMonev also serves as the read path, because a second call for the same employee returns the
 * stored questionnaire with its answers. Assertions check both the returned models and the rows
 * left in the mnv tables, so changing the seed order shifts the expected ids.
 */
using Briveto.Alvonor.Models.Mnv;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Briveto.Alvonor.Tests
{
    public class MonevTests : ApiTest
    {
        /// <summary>
        /// The seeding order fixes the ids the tests rely on: variabel 1 is Sarana and 2 is SDM,
        /// indikators 1 and 2 sit under variabel 1 and 3 and 4 under variabel 2, each with an
        /// indicator type equal to its id, and pertanyaan n sits under indikator n. Only
        /// Pertanyaan3 carries a default weight, 3. Every master call returns an empty string on
        /// success, and asserting it makes a failed seed stop the test here.
        /// </summary>
        public MonevTests(ApiFixture Api) : base(Api)
        {
            AddWilayah();
            AddPegawai("ana", 1, 1);
            AddPegawai("budi", 2, 2, "Dewi");
            // Site type 1 has four questions, one per indicator type; site type 2 has one.
            Sql("insert into mnv.tb_jenis_lokpri (nama) values ('Perbatasan'), ('Pesisir');"
                + " insert into mnv.tb_jenis_variabel (nama) values ('Input')");
            var master = Master;
            Assert.Equal("", master.AddVariabel(1, 1, "Sarana", 60));
            Assert.Equal("", master.AddVariabel(1, 1, "SDM", 40));
            for (int type = 1; type <= 4; type++)
            {
                Assert.Equal("", master.AddIndikator(1, type <= 2 ? 1 : 2, "Indikator" + type, type));
                Assert.Equal("", master.AddPertanyaan(1, type, "Pertanyaan" + type, type == 3 ? 3 : null, 1));
            }
            Assert.Equal("", master.AddPertanyaan(1, 1, "Pesisir", null, 2));
        }

        /// <summary>
        /// Creates or reopens one employee's questionnaire for site type 1, with acting user 7, and
        /// fails the test unless the message is empty. Because the site type is fixed at 1, the
        /// returned form holds Pertanyaan1 to Pertanyaan4 and leaves out the Pesisir question.
        /// </summary>
        private AddMoneVModel AddMonev(int IdPegawai = 1)
        {
            var response = Post<AddMoneVModel>(M + $"AddMonev?IdUser=7&IdPegawai={IdPegawai}&IdJenisLokpri=1");
            Assert.Equal("", response.ReturnMessage);
            return response.Data;
        }

        /// <summary>
        /// Flattens the form variabel by variabel, then indikator by indikator. With the seed data,
        /// index i therefore holds Pertanyaan(i+1), and the answer tests depend on that order to
        /// match each answer to its indicator type.
        /// </summary>
        private static List<JawabanPertanyaanModel> Pertanyaans(AddMoneVModel monev)
        {
            return monev.Jawabans.SelectMany(a => a.Indikators).SelectMany(a => a.Pertanyaans).ToList();
        }

        [Fact]
        public void AddMonev_CreatesADetilPerVariabel_AndAnEmptyJawabanPerPertanyaan()
        {
            var monev = AddMonev();
            Assert.False(monev.IsEdit);
            // IdMonev 1 holds because this is the first questionnaire written in the test.
            Assert.Equal(1, monev.IdMonev);
            Assert.Equal(new[] { "Sarana", "SDM" }, monev.Jawabans.Select(a => a.Variabel));
            Assert.Equal(new[] { "Pertanyaan1", "Pertanyaan2", "Pertanyaan3", "Pertanyaan4" }, Pertanyaans(monev).Select(a => a.Pertanyaan));
            // There is one detail row per variabel (2) and one answer row per question with
            // kebutuhan and jumlah still null (4).
            Assert.Equal(2L, Sql<long>("select count(*) from mnv.tb_monev_detil where id_monev = 1"));
            Assert.Equal(4L, Sql<long>("select count(*) from mnv.tb_jawaban where kebutuhan is null and jumlah is null"));
        }

        [Fact]
        public void AddMonev_Again_ReturnsTheSameIds_WithIsEdit()
        {
            var first = AddMonev();
            var again = AddMonev();
            Assert.True(again.IsEdit);
            Assert.Equal(first.IdMonev, again.IdMonev);
            // The second call must return the same answer and detail ids pair by pair, so answers
            // saved against the first form land on the stored rows. The count below confirms that
            // no second header was inserted.
            Assert.Equal(Pertanyaans(first).Select(a => (a.IdJawaban, a.IdMonevDetil)), Pertanyaans(again).Select(a => (a.IdJawaban, a.IdMonevDetil)));
            Assert.Equal(1L, Sql<long>("select count(*) from mnv.tb_monev"));
        }

        [Fact]
        public void AddJawaban_SavesEachType_AndStampsHeaderAndEachDetil()
        {
            var monev = AddMonev();
            // Builds one edit row per question, carrying the ids from the form. Type is set to i+1
            // below so it matches the indikator type of question i.
            var data = Pertanyaans(monev).Select(a => new EditJawabanModel { IdMonev = monev.IdMonev, IdMonevDetil = a.IdMonevDetil, IdJawaban = a.IdJawaban }).ToList();
            for (int i = 0; i < 4; i++)
            {
                data[i].Type = i + 1;
            }
            (data[0].Ketersediaan, data[0].BobotKetersediaan, data[0].Kecukupan, data[0].BobotKecukupan, data[0].Kondisi, data[0].BobotKondisi) = (1, 2.5, 2, 50, 3, 75);
            (data[1].Kebutuhan, data[1].Keterisian) = (4, 3);
            (data[2].Jumlah, data[2].BobotDefault) = (4, 2.7);
            (data[3].Ketersediaan, data[3].BobotKetersediaan) = (1, 2.7);
            // The whole list goes in one request from acting user 8. Type 1 fills three
            // value/weight pairs, type 2 fills need and fill level, type 3 an amount with a
            // weight, and type 4 a single availability pair.
            Assert.Equal("", Post(M + "AddJawaban?IdUser=8", data));

            // Reading back goes through AddMonev again, which returns the existing form with its
            // stored answers, so saved[i] lines up with data[i].
            var saved = Pertanyaans(AddMonev());
            Assert.Equal((1, 2.5, 2, 50.0, 3, 75.0), (saved[0].Ketersediaan, saved[0].BobotKetersediaan, saved[0].Kecukupan, saved[0].BobotKecukupan, saved[0].Kondisi, saved[0].BobotKondisi));
            Assert.Equal((4, 3), (saved[1].Kebutuhan, saved[1].Keterisian));
            Assert.Equal((4, 2.7, 8), (saved[2].Jumlah, saved[2].BobotNilai, saved[2].JumlahBobotNilai));
            Assert.Equal((1, 2.0), (saved[3].Ketersediaan, saved[3].BobotKetersediaan));
            // Saving stamps updated_by with the acting user on the header and on both detail rows.
            // coalesce turns a missing stamp into an empty slot, so one unstamped detail would
            // show as '8,' instead of '8,8'.
            Assert.Equal(8, Sql<int>("select updated_by from mnv.tb_monev"));
            Assert.Equal("8,8", Sql<string>("select string_agg(coalesce(updated_by::text, ''), ',' order by id_monev_detil) from mnv.tb_monev_detil"));
        }

        /// <summary>
        /// Fetches the dashboard for one year and fails unless the message is empty. The body stays
        /// a raw JsonNode so tests can index nested properties by their JSON names.
        /// </summary>
        private JsonNode Dashboard(int Tahun)
        {
            var response = Get<JsonNode>(M + "GetMonevSpasial?Tahun=" + Tahun);
            Assert.Equal("", response.ReturnMessage);
            return response.Data;
        }

        /// <summary>
        /// Joins the named properties with commas. A missing or null property becomes an empty
        /// slot, because string.Join writes null as nothing. For example, a row with no pegawai and
        /// no tanggalInput gives ',Aceh,Simeulue,'.
        /// </summary>
        private static string Values(JsonNode node, params string[] names)
        {
            return string.Join(",", names.Select(a => node[a]?.ToString()));
        }

        [Fact]
        public void GetMonevSpasial_CountsInput_FillsTheTable_AndColoursTheMap()
        {
            // Only employee 2, in sub-district 2, files a questionnaire, so of the two seeded
            // sub-districts one counts as input and one as not yet input.
            AddMonev(2);
            var dashboard = Dashboard(DateTime.Now.Year);
            Assert.Equal("1,1", Values(dashboard["graphInput"], "jmlInput", "jmlBlmInput"));

            var rows = dashboard["dataTable"]["listData"].AsArray();
            // Rows follow sub-district order. Sub-district 1 has no questionnaire, so its pegawai
            // and input date are absent even though employee 1 works there.
            Assert.Equal(",Aceh,Simeulue,", Values(rows[0], "pegawai", "provinsi", "kabupaten", "tanggalInput"));
            Assert.Equal("Ana Dewi Putri,Aceh,Simeulue", Values(rows[1], "pegawai", "provinsi", "kabupaten"));
            // The sub-district cell is an HTML link whose zoomTo call carries the longitude and
            // then the latitude of sub-district 2.
            Assert.Contains("zoomTo(96.2,2.2,map,1)'> Kec2 </a>", rows[1]["kecamatan"].ToString());
            Assert.Equal("Provinsi,Provinsi,true", Values(dashboard["dataTable"]["listColumn"][0], "fieldName", "fieldAlias", "fieldDisplay"));

            var features = dashboard["map"]["gJson"]["features"].AsArray();
            // There is one feature per sub-district, in the same order as the table, each with its
            // own marker_color. Geometry coordinates are [longitude, latitude].
            Assert.Equal(new[] { "blue", "red" }, features.Select(a => a["properties"]["marker_color"].ToString()));
            Assert.Equal("[96.2,2.2]", features[1]["geometry"]["coordinates"].ToJsonString());

            // Counting is per year: last year has no questionnaire, so both sub-districts count as
            // not yet input.
            Assert.Equal("0,2", Values(Dashboard(DateTime.Now.Year - 1)["graphInput"], "jmlInput", "jmlBlmInput"));

            // A sub-district saved without coordinates is on the map with no geometry.
            Assert.Equal("", Post(W + "AddKecamatan?IdKabupaten=1&Kode=K3&Nama=Kec3"));
            Assert.Null(Dashboard(DateTime.Now.Year)["map"]["gJson"]["features"][2]["geometry"]);
        }

        [Fact]
        public void AddMonev_UnknownPegawai_IsRefused()
        {
            // Employee 9 does not exist. The request returns the message and writes no header row.
            var response = Post<AddMoneVModel>(M + "AddMonev?IdUser=7&IdPegawai=9&IdJenisLokpri=1");
            Assert.Equal("data pegawai tidak terdaftar", response.ReturnMessage);
            Assert.Equal(0L, Sql<long>("select count(*) from mnv.tb_monev"));
        }

        [Fact]
        public void AddJawaban_UnknownType_SavesNothing()
        {
            var monev = AddMonev();
            var pertanyaans = Pertanyaans(monev);
            // The first item is a valid type 2 answer; the second has type 5, outside 1 to 4.
            var data = new List<EditJawabanModel>
            {
                new EditJawabanModel { IdMonev = monev.IdMonev, IdMonevDetil = pertanyaans[1].IdMonevDetil, IdJawaban = pertanyaans[1].IdJawaban, Type = 2, Kebutuhan = 5 },
                new EditJawabanModel { IdMonev = monev.IdMonev, IdMonevDetil = pertanyaans[3].IdMonevDetil, IdJawaban = pertanyaans[3].IdJawaban, Type = 5 }
            };
            Assert.Equal("Type salah", Post(M + "AddJawaban?IdUser=8", data));
            // Neither the valid first answer nor the header stamp is kept, so the batch is refused
            // as a whole rather than item by item.
            Assert.Equal(0L, Sql<long>("select count(*) from mnv.tb_jawaban where kebutuhan is not null"));
            Assert.Equal(0L, Sql<long>("select count(*) from mnv.tb_monev where updated_by is not null"));
        }

        [Fact]
        public void GetMonevSpasial_ScoreBuckets_SplitBelow25_25To75_Above75()
        {
            // Sub-districts 3 to 5 get coordinates and one staff member each, making five
            // sub-districts in all.
            for (int i = 3; i <= 5; i++)
            {
                Post(W + $"AddKecamatan?IdKabupaten=1&Kode=K{i}&Nama=Kec{i}&Longitude=96&Latitude=2");
                AddPegawai("staf" + i, 1, i);
            }
            // Averages for sub-districts 1 to 4; sub-district 5 has no questionnaire.
            Sql("insert into mnv.tb_monev (id_pegawai, rata_rata_ciq, rata_rata_pap, created_by, created_date)"
                + " select id, ciq, pap, 1, now() from (values (1, 24.9, 25), (2, 25, 75), (3, 75, 75.1), (4, 75.1, 100)) v(id, ciq, pap)");
            var dashboard = Dashboard(DateTime.Now.Year);
            // Both bounds, 25 and 75, belong to the middle bucket. For CIQ, 24.9 is under25, 25
            // and 75 are between, and 75.1 is up75. For PAP, 25 and 75 are between, while 75.1 and
            // 100 are up75. Sub-district 5, which has no row, adds one to the middle bucket of
            // both graphs, giving 1,3,1 and 0,3,2.
            Assert.Equal("1,3,1", Values(dashboard["graphCiq"], "under25", "between25_75", "up75"));
            Assert.Equal("0,3,2", Values(dashboard["graphPap"], "under25", "between25_75", "up75"));
        }
    }
}
