/*
 * Exercises the region and position master data over HTTP. Provinces, regencies, sub-districts
 * (with their address and coordinate profile) and positions each go through add, list, get, edit
 * and delete, followed by shared failure rules. Adds take kode and nama from the query string,
 * while edits post the whole model, and a write reports success as an empty message. An empty
 * lookup, an unknown id and a missing field each map to one fixed message, checked across all four
 * kinds in loops.
 */
using Briveto.Alvonor.Models.Master;
using System.Collections.Generic;

namespace Briveto.Alvonor.Tests
{
    public class RegionTests : ApiTest
    {
        public RegionTests(ApiFixture Api) : base(Api)
        {
        }

        [Fact]
        public void Provinsi_AddListGetEditDelete()
        {
            // An empty table is reported as a failure with 'data tidak ada', not as an empty list.
            var empty = Get<List<ProvinsiModel>>(W + "GetProvinsis");
            Assert.False(empty.IsSuccess);
            Assert.Equal("data tidak ada", empty.ReturnMessage);

            Assert.Equal("", Post(W + "AddProvinsi?Kode=11&Nama=Aceh"));
            var provinsi = Assert.Single(Get<List<ProvinsiModel>>(W + "GetProvinsis").Data);
            Assert.Equal(("11", "Aceh"), (provinsi.Kode, provinsi.Nama));

            // Edit takes the id from the posted model and replaces both kode and nama.
            Assert.Equal("", Post(W + "EditProvinsi", new ProvinsiModel { IdProvinsi = provinsi.IdProvinsi, Kode = "12", Nama = "Sumut" }));
            Assert.Equal("Sumut", Get<ProvinsiModel>(W + "GetProvinsi?IdProvinsi=" + provinsi.IdProvinsi).Data.Nama);

            Assert.Equal("", Post(W + "DeleteProvinsi?IdProvinsi=" + provinsi.IdProvinsi));
            // After the only province is deleted, the list returns to the empty case, so Data is
            // null.
            Assert.Null(Get<List<ProvinsiModel>>(W + "GetProvinsis").Data);
        }

        [Fact]
        public void Kabupaten_ListedByProvinsi_EditMovesIt_Delete()
        {
            Post(W + "AddProvinsi?Kode=11&Nama=Aceh");
            Post(W + "AddProvinsi?Kode=12&Nama=Sumut");
            Assert.Equal("", Post(W + "AddKabupaten?IdProvinsi=1&Kode=1101&Nama=Simeulue"));
            Assert.Equal("", Post(W + "AddKabupaten?IdProvinsi=2&Kode=1201&Nama=Nias"));

            var kabupaten = Assert.Single(Get<List<KabupatenModel>>(W + "GetKabupatens?IdProvinsi=2").Data);
            Assert.Equal("Nias", kabupaten.Nama);

            // Changing IdProvinsi in the edit moves Nias under province 1, which then lists two
            // regencies.
            kabupaten.IdProvinsi = 1;
            kabupaten.Nama = "Nias Selatan";
            Assert.Equal("", Post(W + "EditKabupaten", kabupaten));
            Assert.Equal(2, Get<List<KabupatenModel>>(W + "GetKabupatens?IdProvinsi=1").Data.Count);
            Assert.Equal("Nias Selatan", Get<KabupatenModel>(W + "GetKabupaten?IdKabupaten=2").Data.Nama);

            Assert.Equal("", Post(W + "DeleteKabupaten?IdKabupaten=2"));
            Assert.Equal("data tidak ada", Get<KabupatenModel>(W + "GetKabupaten?IdKabupaten=2").ReturnMessage);
        }

        [Fact]
        public void Kecamatan_WithProfil_EditSavesAddressAndCoordinates_DeleteRemovesProfil()
        {
            AddWilayah();
            // Regency 1 has two sub-districts whose profile addresses are Jalan1 and Jalan2, and
            // the list returns them with their profile fields.
            var kecamatans = Get<List<KecamatanEditModel>>(W + "GetKecamatans?IdKabupaten=1").Data;
            Assert.Equal(new[] { "Jalan1", "Jalan2" }, kecamatans.ConvertAll(a => a.Alamat));

            var kecamatan = Get<KecamatanEditModel>(W + "GetKecamatan?IdKecamatan=1").Data;
            Assert.Equal((96.1, 2.1), (kecamatan.Longitude.Value, kecamatan.Latitude.Value));

            kecamatan.Nama = "Teupah";
            kecamatan.Alamat = "Jalan Baru";
            kecamatan.Longitude = 97.5;
            kecamatan.Latitude = -1.25;
            // One edit updates the sub-district name together with the address and coordinates
            // shown with it, including a negative latitude.
            Assert.Equal("", Post(W + "EditKecamatan", kecamatan));
            var edited = Get<KecamatanEditModel>(W + "GetKecamatan?IdKecamatan=1").Data;
            Assert.Equal(("Teupah", "Jalan Baru", 97.5, -1.25), (edited.Nama, edited.Alamat, edited.Longitude.Value, edited.Latitude.Value));

            Assert.Equal("", Post(W + "DeleteKecamatan?IdKecamatan=1"));
            // Deleting sub-district 1 also removes its profile row, leaving only the one for
            // sub-district 2.
            Assert.Equal(1L, Sql<long>("select count(*) from org.tb_kecamatan_profil"));
            Assert.Single(Get<List<KecamatanEditModel>>(W + "GetKecamatans?IdKabupaten=1").Data);
        }

        [Fact]
        public void Jabatan_AddListGetEditDelete()
        {
            Assert.Equal("", Post(W + "AddJabatan?Kode=C&Nama=Camat"));
            var jabatan = Assert.Single(Get<List<JabatanModel>>(W + "GetJabatans").Data);
            Assert.Equal("Camat", jabatan.Nama);

            jabatan.Nama = "Sekretaris Camat";
            Assert.Equal("", Post(W + "EditJabatan", jabatan));
            Assert.Equal("Sekretaris Camat", Get<JabatanModel>(W + "GetJabatan?IdJabatan=1").Data.Nama);

            Assert.Equal("", Post(W + "DeleteJabatan?IdJabatan=1"));
            Assert.Equal("data tidak ada", Get<List<JabatanModel>>(W + "GetJabatans").ReturnMessage);
        }

        [Fact]
        public void EmptyKodeOrNama_GivesItsMessage_AndWritesNothing()
        {
            AddWilayah(1);
            // Concatenates kode and nama of every row in the four tables, so any write by a
            // refused call changes the string.
            string Rows() => Sql<string>("select string_agg(kode || nama, ',') from (select kode, nama from wil.tb_provinsi union all"
                + " select kode, nama from wil.tb_kabupaten union all select kode, nama from wil.tb_kecamatan union all select kode, nama from org.tb_jabatan) a");
            var before = Rows();
            // Each add is sent once without Kode and once without Nama, and the missing field is
            // reported with its own message.
            foreach (var add in new[] { "AddProvinsi?", "AddKabupaten?IdProvinsi=1&", "AddKecamatan?IdKabupaten=1&", "AddJabatan?" })
            {
                Assert.Equal("kode tidak boleh kosong", Post(W + add + "Nama=X"));
                Assert.Equal("nama tidak boleh kosong", Post(W + add + "Kode=X"));
            }
            // These anonymous bodies carry all four id names, so one object serves every edit
            // endpoint. The field left out is simply absent from the JSON.
            var noKode = new { IdProvinsi = 1, IdKabupaten = 1, IdKecamatan = 1, IdJabatan = 1, Nama = "X" };
            var noNama = new { IdProvinsi = 1, IdKabupaten = 1, IdKecamatan = 1, IdJabatan = 1, Kode = "X" };
            foreach (var edit in new[] { "EditProvinsi", "EditKabupaten", "EditKecamatan", "EditJabatan" })
            {
                Assert.Equal("kode tidak boleh kosong", Post(W + edit, noKode));
                Assert.Equal("nama tidak boleh kosong", Post(W + edit, noNama));
            }
            Assert.Equal(before, Rows());
        }

        [Fact]
        public void UnknownId_GivesDataTidakAda_OnGetEditAndDelete()
        {
            var unknown = new { IdProvinsi = 9, IdKabupaten = 9, IdKecamatan = 9, IdJabatan = 9, Kode = "X", Nama = "X" };
            foreach (var name in new[] { "Provinsi", "Kabupaten", "Kecamatan", "Jabatan" })
            {
                // Get<object> is enough because only the message is read. Edit and delete of id 9
                // must give the same message as get.
                Assert.Equal("data tidak ada", Get<object>(W + $"Get{name}?Id{name}=9").ReturnMessage);
                Assert.Equal("data tidak ada", Post(W + "Edit" + name, unknown));
                Assert.Equal("data tidak ada", Post(W + $"Delete{name}?Id{name}=9"));
            }
        }

        [Fact]
        public void Provinsi_WithKabupaten_IsNotDeleted()
        {
            AddWilayah(0);
            // Deleting province 1 after AddWilayah(0) returns a non-empty message, and the
            // province still reads back. The exact text is not pinned.
            Assert.NotEqual("", Post(W + "DeleteProvinsi?IdProvinsi=1"));
            Assert.Equal("Aceh", Get<ProvinsiModel>(W + "GetProvinsi?IdProvinsi=1").Data.Nama);
        }
    }
}
