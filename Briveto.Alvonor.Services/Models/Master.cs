/*
 * Request and response shapes for the master-data service. Editable tables have a flat model that
 * keeps foreign ids for editing, and listed ones also have a ListModel that swaps those ids for
 * display names. The staff models layer position and sub-district onto the user models, so one
 * JSON body carries both the account and its placement.
 */
using Briveto.Alvonor.Models.UserApp;

namespace Briveto.Alvonor.Models.Master
{
    public class ProvinsiModel
    {
        public int IdProvinsi { get; set; }
        public string Kode { get; set; }
        public string Nama { get; set; }
    }

    public class KabupatenModel
    {
        public int IdKabupaten { get; set; }
        public int IdProvinsi { get; set; }
        public string Kode { get; set; }
        public string Nama { get; set; }
    }

    /// <summary>
    /// Joins the wil.tb_kecamatan fields with the org.tb_kecamatan_profil fields, since both share
    /// IdKecamatan.
    /// </summary>
    public class KecamatanEditModel
    {
        public int IdKecamatan { get; set; }
        public int IdKabupaten { get; set; }
        public string Kode { get; set; }
        public string Nama { get; set; }
        public string Alamat { get; set; }
        public double? Longitude { get; set; }
        public double? Latitude { get; set; }
    }

    public class JabatanModel
    {
        public int IdJabatan { get; set; }
        public string Kode { get; set; }
        public string Nama { get; set; }
    }

    /// <summary>
    /// A new staff member as one flat body: the account fields plus the position and sub-district
    /// ids.
    /// </summary>
    public class PegawaiModel : UserAddModel
    {
        public int IdJabatan { get; set; }
        public int IdKecamatan { get; set; }
    }

    public class PegawaiEditModel : PegawaiModel
    {
        /// <summary>
        /// IdPegawai is the staff member's user id, as in TbPegawaiKecamatan.
        /// </summary>
        public int IdPegawai { get; set; }
    }

    /// <summary>
    /// Adds the position, the sub-district, the office address and a full name to the account
    /// fields.
    /// </summary>
    public class PegawaiJabatanModel : UserModel
    {
        public int IdJabatan { get; set; }
        public int IdKecamatan { get; set; }
        public string OfficeAddress { get; set; }
        public string FullName { get; set; }
    }

    /// <summary>
    /// A flattened list row that carries the names of the position, sub-district, regency and
    /// province in place of their ids; IdJabatan is the only id kept.
    /// </summary>
    public class PegawaiListModel
    {
        public int IdPegawai { get; set; }
        public string FullName { get; set; }
        public int IdJabatan { get; set; }
        public string Jabatan { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string AlamatKantor { get; set; }
        public string Kecamatan { get; set; }
        public string Kabupaten { get; set; }
        public string Provinsi { get; set; }
    }

    /// <summary>
    /// One shape serves all three weight tables, with Id standing for each table's own key; Status
    /// is not carried.
    /// </summary>
    public class BobotModel
    {
        public int Id { get; set; }
        public string Nama { get; set; }
        public double Bobot { get; set; }
    }

    public class JenisLokpriModel
    {
        public int IdJenisLokpri { get; set; }
        public string Nama { get; set; }
    }

    public class JenisVariabelModel
    {
        public int IdJenisVariabel { get; set; }
        public string Nama { get; set; }
    }

    /// <summary>
    /// The list model replaces IdJenisVariabel with the JenisVariabel name, while VariabelModel
    /// keeps the id for editing.
    /// </summary>
    public class VariabelListModel
    {
        public int IdVariabel { get; set; }
        public string JenisVariabel { get; set; }
        public string Nama { get; set; }
        public int Presentase { get; set; }
    }

    public class VariabelModel
    {
        public int IdVariabel { get; set; }
        public int IdJenisVariabel { get; set; }
        public string Nama { get; set; }
        public int Presentase { get; set; }
    }

    public class IndikatorListModel
    {
        public int IdIndikator { get; set; }
        public string Variabel { get; set; }
        public string Nama { get; set; }
        public int Type { get; set; }
    }

    public class IndikatorModel
    {
        public int IdIndikator { get; set; }
        public int IdVariabel { get; set; }
        public string Nama { get; set; }
        public int Type { get; set; }
    }

    public class PertanyaanListModel
    {
        public int IdPertanyaan { get; set; }
        public string Indikator { get; set; }
        public string Pertanyaan { get; set; }
        public int? BobotDefault { get; set; }
        public string JenisLokpri { get; set; }
    }

    public class PertanyaanModel
    {
        public int IdPertanyaan { get; set; }
        public int IdIndikator { get; set; }
        public string Pertanyaan { get; set; }
        public int? BobotDefault { get; set; }
        public int IdJenisLokpri { get; set; }
    }
}
