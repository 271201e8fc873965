/*
 * Drives the assessment setup directly through the master service. The three weight tables share
 * one add, list, get, edit and delete scenario, and the variabel, indikator and pertanyaan tests
 * build on a one-row template. Every write takes the acting user as its first argument and returns
 * an empty string on success or a fixed message on failure. Reads return null with 'data tidak
 * ada' through an out parameter. Besides round trips, the tests pin the input rules: weights from
 * 0 to 100, percentages above 0 up to 100, indicator types 1 to 4, required ids and names, and the
 * order in which these are checked.
 */
using Briveto.Alvonor.Models.Master;
using Briveto.Alvonor.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Briveto.Alvonor.Tests
{
    /// <summary>
    /// The assessment setup, through IMasterService as the program registers it.
    /// </summary>
    public class SetupTests : ApiTest
    {
        /// <summary>
        /// These delegate shapes match the service's read methods, which have an out message, so
        /// those method groups can be passed to CheckBobot; Func cannot express out parameters.
        /// </summary>
        private delegate T Reader<T>(out string oMessage);
        private delegate T ReaderById<T>(int Id, out string oMessage);

        /// <summary>
        /// Taken once from Master in the constructor and used by every test method of the instance.
        /// </summary>
        private readonly IMasterService master;

        public SetupTests(ApiFixture Api) : base(Api)
        {
            master = Master;
        }

        /// <summary>
        /// Seeds two site types and two variabel types by SQL. It then adds, through the service as
        /// user 1, one variabel, one indikator under it and one question for site type 1 with
        /// default weight 5, so each of these gets id 1.
        /// </summary>
        private void AddTemplate()
        {
            Sql("insert into mnv.tb_jenis_lokpri (nama) values ('Perbatasan'), ('Pesisir'); insert into mnv.tb_jenis_variabel (nama) values ('Input'), ('Proses')");
            Assert.Equal("", master.AddVariabel(1, 1, "Sarana", 60));
            Assert.Equal("", master.AddIndikator(1, 1, "Kantor", 1));
            Assert.Equal("", master.AddPertanyaan(1, 1, "Ada kantor?", 5, 1));
        }

        /// <summary>
        /// Runs the same life cycle on one weight table, using the table name only for the SQL
        /// checks. An add by user 3 stores status 1 and created_by 3. An edit by user 4 keeps
        /// created_by and sets updated_by and an updated_date no earlier than created_date. A
        /// delete by user 4 makes get return null with the message. The out message is reused
        /// across calls, since each call sets it.
        /// </summary>
        private void CheckBobot(string Table, Func<int, string, double, string> Add, Reader<List<BobotModel>> List, ReaderById<BobotModel> Get,
            Func<int, BobotModel, string> Edit, Func<int, int, string> Delete)
        {
            // An empty table gives a null list, not an empty one.
            Assert.Null(List(out string message));
            Assert.Equal("data tidak ada", message);
            Assert.Equal("", Add(3, "Ada", 100));
            var bobot = Assert.Single(List(out message));
            Assert.Equal(("Ada", 100.0), (bobot.Nama, bobot.Bobot));
            Assert.Equal("1,3", Sql<string>($"select status || ',' || created_by from mnv.{Table}"));

            Assert.Equal("", Edit(4, new BobotModel { Id = bobot.Id, Nama = "Sebagian", Bobot = 50 }));
            bobot = Get(bobot.Id, out message);
            Assert.Equal(("Sebagian", 50.0), (bobot.Nama, bobot.Bobot));
            Assert.Equal("3,4,true", Sql<string>($"select created_by || ',' || updated_by || ',' || (updated_date >= created_date) from mnv.{Table}"));

            Assert.Equal("", Delete(4, bobot.Id));
            Assert.Null(Get(bobot.Id, out message));
            Assert.Equal("data tidak ada", message);
        }

        [Fact]
        public void BobotKecukupan_AddListGetEditDelete()
        {
            // The three weight tests differ only in the table name and the service methods passed
            // in.
            CheckBobot("tb_bobot_kecukupan", master.AddBobotKecukupan, master.GetBobotKecukupans, master.GetBobotKecukupan, master.EditBobotKecukupan, master.DeleteBobotKecukupan);
        }

        [Fact]
        public void BobotKetersediaan_AddListGetEditDelete()
        {
            CheckBobot("tb_bobot_ketersediaan", master.AddBobotKetersediaan, master.GetBobotKetersediaans, master.GetBobotKetersediaan, master.EditBobotKetersediaan, master.DeleteBobotKetersediaan);
        }

        [Fact]
        public void BobotKondisi_AddListGetEditDelete()
        {
            CheckBobot("tb_bobot_kondisi", master.AddBobotKondisi, master.GetBobotKondisis, master.GetBobotKondisi, master.EditBobotKondisi, master.DeleteBobotKondisi);
        }

        [Fact]
        public void JenisLokpriAndJenisVariabel_ListTheRowsPutInWithSql()
        {
            // Both type lists are filled only by the SQL in AddTemplate, so before it runs both
            // reads give null with the message.
            Assert.Null(master.GetJenisLokpris(out string message));
            Assert.Equal("data tidak ada", message);
            Assert.Null(master.GetJenisVariabels(out message));
            AddTemplate();
            Assert.Equal(new[] { "Perbatasan", "Pesisir" }, master.GetJenisLokpris(out message).Select(a => a.Nama));
            Assert.Equal(new[] { "Input", "Proses" }, master.GetJenisVariabels(out message).Select(a => a.Nama));
        }

        [Fact]
        public void Variabel_ListedWithItsType_EditStampsAndKeepsCreation_Delete()
        {
            AddTemplate();
            var variabel = Assert.Single(master.GetVariabels(out string message));
            // The list joins the type name, so JenisVariabel reads 'Input' for type 1.
            Assert.Equal(("Sarana", "Input", 60), (variabel.Nama, variabel.JenisVariabel, variabel.Presentase));

            var edit = master.GetVariabel(variabel.IdVariabel, out message);
            (edit.IdJenisVariabel, edit.Nama, edit.Presentase) = (2, "Prasarana", 100);
            // The edit by user 5 switches the type to 2, so the joined name becomes 'Proses'.
            // Presentase 100 is accepted as the upper end.
            Assert.Equal("", master.EditVariabel(5, edit));
            variabel = master.GetVariabels(out message)[0];
            Assert.Equal(("Prasarana", "Proses", 100), (variabel.Nama, variabel.JenisVariabel, variabel.Presentase));
            // The creation stamp stays with user 1 while updated_by becomes 5. The where clause
            // would drop the row if updated_date were earlier than created_date.
            Assert.Equal("1,5", Sql<string>("select created_by || ',' || updated_by from mnv.tb_variabel where created_date <= updated_date"));

            // Variabel 1 still has the template's indikator, and its delete returns a message.
            // Variabel 2, added with no indikator, deletes and then reads back as null.
            Assert.NotEqual("", master.DeleteVariabel(5, 1));
            Assert.Equal("", master.AddVariabel(1, 1, "Lain", 10));
            Assert.Equal("", master.DeleteVariabel(5, 2));
            Assert.Null(master.GetVariabel(2, out message));
        }

        [Fact]
        public void Indikator_ListedWithItsVariabel_EditAndDelete()
        {
            AddTemplate();
            Assert.Equal("", master.AddIndikator(1, 1, "Pegawai", 2));
            // Indikators are listed with their variabel name and type.
            Assert.Equal(new[] { ("Kantor", "Sarana", 1), ("Pegawai", "Sarana", 2) }, master.GetIndikators(out string message).Select(a => (a.Nama, a.Variabel, a.Type)));

            var edit = master.GetIndikator(2, out message);
            (edit.Nama, edit.Type) = ("Jumlah pegawai", 3);
            // The edit keeps IdVariabel 1 from the get, and type 3 lies within 1 to 4.
            Assert.Equal("", master.EditIndikator(5, edit));
            edit = master.GetIndikator(2, out message);
            Assert.Equal(("Jumlah pegawai", 3, 1), (edit.Nama, edit.Type, edit.IdVariabel));

            Assert.Equal("", master.DeleteIndikator(5, 2));
            // Deleting indikator 2 leaves only the template's indikator 1.
            Assert.Single(master.GetIndikators(out message));
        }

        [Fact]
        public void Pertanyaan_ListedWithIndikatorAndJenisLokpri_EditClearsDefaultWeight_Delete()
        {
            AddTemplate();
            var pertanyaan = Assert.Single(master.GetPertanyaans(out string message));
            Assert.Equal(("Ada kantor?", "Kantor", "Perbatasan", 5), (pertanyaan.Pertanyaan, pertanyaan.Indikator, pertanyaan.JenisLokpri, pertanyaan.BobotDefault.Value));

            var edit = master.GetPertanyaan(1, out message);
            (edit.Pertanyaan, edit.BobotDefault, edit.IdJenisLokpri) = ("Kantor layak?", null, 2);
            // Clearing BobotDefault is stored as null rather than kept, and moving to site type 2
            // shows as 'Pesisir' in the list.
            Assert.Equal("", master.EditPertanyaan(5, edit));
            pertanyaan = master.GetPertanyaans(out message)[0];
            Assert.Equal(("Kantor layak?", "Pesisir", null), (pertanyaan.Pertanyaan, pertanyaan.JenisLokpri, pertanyaan.BobotDefault));

            Assert.Equal("", master.DeletePertanyaan(5, 1));
            Assert.Null(master.GetPertanyaan(1, out message));
            Assert.Equal("data tidak ada", message);
        }

        [Fact]
        public void Bobot_OutsideZeroTo100_IsRefused_ZeroAnd100Pass()
        {
            // Each weight table accepts the closed range 0 to 100: -0.5 and 100.5 are refused,
            // while 0 and 100 pass. With a bad weight and a valid name, the weight message is
            // returned.
            foreach (var add in new Func<int, string, double, string>[] { master.AddBobotKecukupan, master.AddBobotKetersediaan, master.AddBobotKondisi })
            {
                Assert.Equal("bobot salah", add(1, "X", -0.5));
                Assert.Equal("bobot salah", add(1, "X", 100.5));
                Assert.Equal("nama tidak boleh kosong", add(1, "", 1));
                Assert.Equal("", add(1, "X", 0));
                Assert.Equal("", add(1, "X", 100));
            }
            // Edits target id 1, which the successful adds above created in each table. An edit
            // with no Nama reports the name problem even when the weight is valid.
            foreach (var edit in new Func<int, BobotModel, string>[] { master.EditBobotKecukupan, master.EditBobotKetersediaan, master.EditBobotKondisi })
            {
                Assert.Equal("bobot salah", edit(1, new BobotModel { Id = 1, Nama = "X", Bobot = -0.5 }));
                Assert.Equal("bobot salah", edit(1, new BobotModel { Id = 1, Nama = "X", Bobot = 100.5 }));
                Assert.Equal("nama tidak boleh kosong", edit(1, new BobotModel { Id = 1, Bobot = 1 }));
                Assert.Equal("", edit(1, new BobotModel { Id = 1, Nama = "X", Bobot = 0 }));
            }
        }

        [Fact]
        public void Presentase_ZeroOrOver100_IsRefused()
        {
            AddTemplate();
            // Presentase must be above 0 and at most 100. Values 0 and 101 each get their own
            // message, and variabel 1 keeps its 60.
            Assert.Equal("presentase harus lebih besar dari nol", master.AddVariabel(1, 1, "X", 0));
            Assert.Equal("presentase harus lebih kecil dari 100", master.AddVariabel(1, 1, "X", 101));
            Assert.Equal("presentase harus lebih besar dari nol", master.EditVariabel(1, new VariabelModel { IdVariabel = 1, IdJenisVariabel = 1, Nama = "X", Presentase = 0 }));
            Assert.Equal("presentase harus lebih kecil dari 100", master.EditVariabel(1, new VariabelModel { IdVariabel = 1, IdJenisVariabel = 1, Nama = "X", Presentase = 101 }));
            Assert.Equal(60, master.GetVariabel(1, out string message).Presentase);
        }

        [Fact]
        public void IndikatorType_Outside1To4_IsRefused()
        {
            AddTemplate();
            // Types 0 and 5 are refused on both add and edit, and only the template's indikator
            // remains.
            Assert.Equal("type salah", master.AddIndikator(1, 1, "X", 0));
            Assert.Equal("type salah", master.AddIndikator(1, 1, "X", 5));
            Assert.Equal("type salah", master.EditIndikator(1, new IndikatorModel { IdIndikator = 1, IdVariabel = 1, Nama = "X", Type = 5 }));
            Assert.Single(master.GetIndikators(out string message));
        }

        [Fact]
        public void ZeroIds_AndEmptyNames_AreRefusedWithTheirMessage()
        {
            // Ids left out of a model are 0 and count as not chosen. The tables are empty here, so
            // the edits of id 1 show that these checks run before the row is looked up. The final
            // count proves nothing was written.
            Assert.Equal("jenis variabel harus dipilih", master.AddVariabel(1, 0, "X", 10));
            Assert.Equal("jenis variabel harus dipilih", master.EditVariabel(1, new VariabelModel { IdVariabel = 1, Nama = "X", Presentase = 10 }));
            Assert.Equal("nama tidak boleh kosong", master.AddVariabel(1, 1, "", 10));
            Assert.Equal("variabel harus dipilih", master.AddIndikator(1, 0, "X", 1));
            Assert.Equal("variabel harus dipilih", master.EditIndikator(1, new IndikatorModel { IdIndikator = 1, Nama = "X", Type = 1 }));
            Assert.Equal("nama tidak boleh kosong", master.AddIndikator(1, 1, "", 1));
            Assert.Equal("indikator harus dipilih", master.AddPertanyaan(1, 0, "X", null, 1));
            Assert.Equal("indikator harus dipilih", master.EditPertanyaan(1, new PertanyaanModel { IdPertanyaan = 1, Pertanyaan = "X", IdJenisLokpri = 1 }));
            Assert.Equal("nama tidak boleh kosong", master.AddPertanyaan(1, 1, "", null, 1));
            Assert.Equal("jenis lokasi prioritas harus dipilih", master.AddPertanyaan(1, 1, "X", null, 0));
            Assert.Equal("jenis lokasi prioritas harus dipilih", master.EditPertanyaan(1, new PertanyaanModel { IdPertanyaan = 1, IdIndikator = 1, Pertanyaan = "X" }));
            Assert.Equal(0L, Sql<long>("select (select count(*) from mnv.tb_variabel) + (select count(*) from mnv.tb_indikator) + (select count(*) from mnv.tb_pertanyaan)"));
        }

        [Fact]
        public void UnknownId_GivesDataTidakAda()
        {
            string message;
            // One out variable collects the message of each get in turn. Its last value, from
            // GetPertanyaan, is checked alongside the write messages.
            var found = new object[]
            {
                master.GetBobotKecukupan(9, out message), master.GetBobotKetersediaan(9, out message), master.GetBobotKondisi(9, out message),
                master.GetVariabel(9, out message), master.GetIndikator(9, out message), master.GetPertanyaan(9, out message)
            };
            Assert.All(found, Assert.Null);
            // The edits carry values that pass validation, so the unknown id is what gets
            // reported. Bobot left at 0 is inside the allowed range.
            var messages = new[]
            {
                master.EditBobotKecukupan(1, new BobotModel { Id = 9, Nama = "X" }), master.DeleteBobotKecukupan(1, 9),
                master.EditBobotKetersediaan(1, new BobotModel { Id = 9, Nama = "X" }), master.DeleteBobotKetersediaan(1, 9),
                master.EditBobotKondisi(1, new BobotModel { Id = 9, Nama = "X" }), master.DeleteBobotKondisi(1, 9),
                master.EditVariabel(1, new VariabelModel { IdVariabel = 9, IdJenisVariabel = 1, Nama = "X", Presentase = 1 }), master.DeleteVariabel(1, 9),
                master.EditIndikator(1, new IndikatorModel { IdIndikator = 9, IdVariabel = 1, Nama = "X", Type = 1 }), master.DeleteIndikator(1, 9),
                master.EditPertanyaan(1, new PertanyaanModel { IdPertanyaan = 9, IdIndikator = 1, Pertanyaan = "X", IdJenisLokpri = 1 }), master.DeletePertanyaan(1, 9),
                message
            };
            Assert.All(messages, a => Assert.Equal("data tidak ada", a));
        }
    }
}
