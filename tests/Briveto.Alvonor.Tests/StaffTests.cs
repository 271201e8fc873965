/*
 * Exercises the employee endpoints over HTTP on the regions that AddWilayah seeds. Adding an
 * employee writes a user row with username and password plus the employee's position and
 * sub-district. Lists join the position name, office address and region names, and can be filtered
 * by sub-district or by position. The edit form returns the stored fields with an empty password,
 * and an edit can move an employee, rename the user, and keep or replace the password. Validation
 * messages, unknown ids and a taken username are checked together with the rows left in
 * public.tb_user.
 */
using Briveto.Alvonor.Models.Master;
using System.Collections.Generic;

namespace Briveto.Alvonor.Tests
{
    public class StaffTests : ApiTest
    {
        public StaffTests(ApiFixture Api) : base(Api)
        {
            AddWilayah();
        }

        [Fact]
        public void AddPegawai_IsListedWithPositionOfficeAndRegion()
        {
            // Employee 1 holds position 1 in sub-district 2, so the list shows the office address
            // from sub-district 2's profile and the region names above it.
            Assert.Equal("", AddPegawai("ana", 1, 2));
            var pegawai = Assert.Single(Get<List<PegawaiListModel>>(W + "GetPegawaiKecamatans").Data);
            Assert.Equal((1, "Ana Putri", "Camat", "ana@mail.id"), (pegawai.IdPegawai, pegawai.FullName, pegawai.Jabatan, pegawai.Email));
            Assert.Equal(("Jalan2", "Kec2", "Simeulue", "Aceh"), (pegawai.AlamatKantor, pegawai.Kecamatan, pegawai.Kabupaten, pegawai.Provinsi));
        }

        [Fact]
        public void PegawaiList_ByKecamatan()
        {
            AddPegawai("ana", 1, 1);
            AddPegawai("budi", 1, 2);
            // Sub-district 3 has nobody, so the filtered list reports the empty-data message.
            Assert.Equal("budi@mail.id", Assert.Single(Get<List<PegawaiListModel>>(W + "GetPegawaiKecamatansByKecamatan?IdKecamatan=2").Data).Email);
            Assert.Equal("data tidak ada", Get<List<PegawaiListModel>>(W + "GetPegawaiKecamatansByKecamatan?IdKecamatan=3").ReturnMessage);
        }

        [Fact]
        public void PegawaiList_ByJabatan()
        {
            AddPegawai("ana", 1, 1);
            AddPegawai("budi", 2, 1);
            Assert.Equal("budi@mail.id", Assert.Single(Get<List<PegawaiListModel>>(W + "GetPegawaiKecamatansByJabatan?IdJabatan=2").Data).Email);
        }

        [Fact]
        public void GetPegawai_FillsTheEditForm_WithoutPassword()
        {
            AddPegawai("ana", 2, 1, "Dewi");
            var pegawai = Get<PegawaiJabatanModel>(W + "GetPegawaiKecamatan?IdPegawai=1").Data;
            // Password comes back as an empty string rather than the stored value. OfficeAddress
            // is taken from sub-district 1's profile.
            Assert.Equal(("ana", "", "ana.png", "Ana Dewi Putri"), (pegawai.Username, pegawai.Password, pegawai.FileImage, pegawai.FullName));
            Assert.Equal((1, 2, 1, "Jalan1"), (pegawai.IdUser, pegawai.IdJabatan, pegawai.IdKecamatan, pegawai.OfficeAddress));
        }

        [Fact]
        public void EditPegawai_MovesToOtherKecamatan_AndChangesReadBack()
        {
            AddPegawai("ana", 1, 1);
            var form = Get<PegawaiJabatanModel>(W + "GetPegawaiKecamatan?IdPegawai=1").Data;
            // LastName is copied from the form; the other fields are set anew, with Password left
            // null.
            var edit = new PegawaiEditModel { IdPegawai = 1, Username = "ana.p", FirstName = "Anita", LastName = form.LastName, IdJabatan = 2, IdKecamatan = 2 };
            Assert.Equal("", Post(W + "EditPegawai", edit));

            var pegawai = Assert.Single(Get<List<PegawaiListModel>>(W + "GetPegawaiKecamatansByKecamatan?IdKecamatan=2").Data);
            // After the move, the list reads position 2 as 'Sekcam' and shows the office address
            // of sub-district 2.
            Assert.Equal(("Anita Putri", "Sekcam", "Jalan2"), (pegawai.FullName, pegawai.Jabatan, pegawai.AlamatKantor));
            Assert.Equal("ana.p", Get<PegawaiJabatanModel>(W + "GetPegawaiKecamatan?IdPegawai=1").Data.Username);
            // The edit stamps updated_by on the user row with 1.
            Assert.Equal(1, Sql<int>("select updated_by from public.tb_user"));
        }

        [Fact]
        public void BadInput_GivesItsMessage_AndLeavesNoUser()
        {
            // Each add lacks one field and gets that field's message. Sub-district 9 does not
            // exist and gets a non-empty message. None of these calls leaves a user row.
            Assert.Equal("jabatan harus dipilih", AddPegawai("ana", 0, 1));
            Assert.Equal("kecamatan harus dipilih", AddPegawai("ana", 1, 0));
            Assert.Equal("username tidak boleh kosong", AddPegawai("", 1, 1));
            // A raw body is used here so the password can be left out entirely.
            Assert.Equal("password tidak boleh kosong", Post(W + "AddPegawaiKecamatan", new { Username = "ana", IdJabatan = 1, IdKecamatan = 1 }));
            Assert.NotEqual("", AddPegawai("ana", 1, 9));
            Assert.Equal(0L, Sql<long>("select count(*) from public.tb_user"));

            AddPegawai("ana", 1, 1);
            // Edits missing a field are refused, and the stored username stays 'ana'.
            Assert.Equal("jabatan harus dipilih", Post(W + "EditPegawai", new PegawaiEditModel { IdPegawai = 1, Username = "x", IdKecamatan = 1 }));
            Assert.Equal("kecamatan harus dipilih", Post(W + "EditPegawai", new PegawaiEditModel { IdPegawai = 1, Username = "x", IdJabatan = 1 }));
            Assert.Equal("username tidak boleh kosong", Post(W + "EditPegawai", new PegawaiEditModel { IdPegawai = 1, IdJabatan = 1, IdKecamatan = 1 }));
            Assert.Equal("ana", Sql<string>("select username from public.tb_user"));
        }

        [Fact]
        public void UnknownPegawai_GivesDataTidakAda()
        {
            Assert.Equal("data tidak ada", Get<PegawaiJabatanModel>(W + "GetPegawaiKecamatan?IdPegawai=9").ReturnMessage);
            Assert.Equal("data tidak ada", Post(W + "EditPegawai", new PegawaiEditModel { IdPegawai = 9, Username = "x", IdJabatan = 1, IdKecamatan = 1 }));
        }

        [Fact]
        public void FullName_SkipsMissingAndBlankParts()
        {
            // Null name parts are skipped, and a blank middle name adds no extra space, so ' '
            // with 'Santoso' gives 'Ana Santoso'.
            AddPegawai("ana", 1, 1, null, null);
            AddPegawai("budi", 1, 2, " ", "Santoso");
            var names = Get<List<PegawaiListModel>>(W + "GetPegawaiKecamatans").Data.ConvertAll(a => a.FullName);
            Assert.Equal(new[] { "Ana", "Ana Santoso" }, names);
        }

        [Fact]
        public void EditWithEmptyPassword_KeepsTheStoredOne()
        {
            AddPegawai("ana", 1, 1);
            // An empty password in an edit leaves 'rahasia', set by AddPegawai, in place; a
            // non-empty one replaces it.
            Assert.Equal("", Post(W + "EditPegawai", new PegawaiEditModel { IdPegawai = 1, Username = "ana", Password = "", IdJabatan = 1, IdKecamatan = 1 }));
            Assert.Equal("rahasia", Sql<string>("select password from public.tb_user"));
            Assert.Equal("", Post(W + "EditPegawai", new PegawaiEditModel { IdPegawai = 1, Username = "ana", Password = "baru", IdJabatan = 1, IdKecamatan = 1 }));
            Assert.Equal("baru", Sql<string>("select password from public.tb_user"));
        }

        [Fact]
        public void TakenUsername_IsRefused()
        {
            AddPegawai("ana", 1, 1);
            // The second add violates the unique constraint on username, whose name appears in the
            // returned message. The list still holds only the first employee, so no employee
            // record is left behind.
            Assert.Contains("tb_user_username_key", AddPegawai("ana", 2, 2));
            Assert.Single(Get<List<PegawaiListModel>>(W + "GetPegawaiKecamatans").Data);
        }
    }
}
