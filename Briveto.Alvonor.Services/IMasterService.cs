/*
 * Declares master-data operations for regions, positions, staff, the weight tables and the
 * questionnaire template. Reads return their data and report problems through the out oMessage.
 * Writes return a message string, which the tests treat as success when it is empty. Writes to
 * tables with audit columns (staff, weights, variables, indicators, questions) take the acting
 * IdUser, while region and position writes, whose tables have no audit columns, do not.
 */
using Briveto.Alvonor.Models.Master;
using Briveto.Alvonor.Models.UserApp;
using System.Collections.Generic;

namespace Briveto.Alvonor.Services
{
    public interface IMasterService
    {
        List<ProvinsiModel> GetProvinsis(out string oMessage);
        ProvinsiModel GetProvinsi(int IdProvinsi, out string oMessage);
        string AddProvinsi(string Kode, string Nama);
        string EditProvinsi(ProvinsiModel Data);
        string DeleteProvinsi(int IdProvinsi);
        List<KabupatenModel> GetKabupatens(int IdProvinsi, out string oMessage);
        KabupatenModel GetKabupaten(int IdKabupaten, out string oMessage);
        string AddKabupaten(int IdProvinsi, string Kode, string Nama);
        string EditKabupaten(KabupatenModel Data);
        string DeleteKabupaten(int IdKabupaten);
        /// <summary>
        /// Sub-district reads and writes cover both the region row and its office profile, which is
        /// why KecamatanEditModel is used and AddKecamatan takes Alamat and coordinates.
        /// </summary>
        List<KecamatanEditModel> GetKecamatans(int IdKabupaten, out string oMessage);
        KecamatanEditModel GetKecamatan(int IdKecamatan, out string oMessage);
        string AddKecamatan(int IdKabupaten, string Kode, string Nama, string Alamat, double? Longitude, double? Latitude);
        string EditKecamatan(KecamatanEditModel Data);
        string DeleteKecamatan(int IdKecamatan);
        List<JabatanModel> GetJabatans(out string oMessage);
        JabatanModel GetJabatan(int IdJabatan, out string oMessage);
        string AddJabatan(string Kode, string Nama);
        string EditJabatan(JabatanModel Data);
        string DeleteJabatan(int IdJabatan);
        /// <summary>
        /// Three views of the same staff list: all staff, staff of one sub-district, and staff of
        /// one position.
        /// </summary>
        List<PegawaiListModel> GetPegawaiKecamatans(out string oMessage);
        List<PegawaiListModel> GetPegawaiKecamatansByKecamatan(int IdKecamatan, out string oMessage);
        List<PegawaiListModel> GetPegawaiKecamatansByJabatan(int IdJabatan, out string oMessage);
        PegawaiJabatanModel GetPegawaiKecamatan(int IdPegawai, out string oMessage);
        /// <summary>
        /// IdUser is the acting user and DataUser is the new account, the same pair that
        /// IUserAppService.AddUser takes. No staff delete is declared.
        /// </summary>
        string AddPegawaiKecamatan(int IdUser, UserAddModel DataUser, int IdJabatan, int IdKecamatan);
        string EditPegawaiKecamatan(int IdUser, UserModel DataUser, int IdJabatan, int IdKecamatan);
        /// <summary>
        /// Each weight table gets the same five methods over BobotModel. Add takes only Nama and
        /// Bobot, so Status cannot be passed when adding.
        /// </summary>
        List<BobotModel> GetBobotKecukupans(out string oMessage);
        BobotModel GetBobotKecukupan(int Id, out string oMessage);
        string AddBobotKecukupan(int IdUser, string Nama, double Bobot);
        string EditBobotKecukupan(int IdUser, BobotModel Data);
        string DeleteBobotKecukupan(int IdUser, int Id);
        List<BobotModel> GetBobotKetersediaans(out string oMessage);
        BobotModel GetBobotKetersediaan(int Id, out string oMessage);
        string AddBobotKetersediaan(int IdUser, string Nama, double Bobot);
        string EditBobotKetersediaan(int IdUser, BobotModel Data);
        string DeleteBobotKetersediaan(int IdUser, int Id);
        List<BobotModel> GetBobotKondisis(out string oMessage);
        BobotModel GetBobotKondisi(int Id, out string oMessage);
        string AddBobotKondisi(int IdUser, string Nama, double Bobot);
        string EditBobotKondisi(int IdUser, BobotModel Data);
        string DeleteBobotKondisi(int IdUser, int Id);
        /// <summary>
        /// Types of lokpri and types of variable are only read; no write methods exist for them
        /// here.
        /// </summary>
        List<JenisLokpriModel> GetJenisLokpris(out string oMessage);
        List<VariabelListModel> GetVariabels(out string oMessage);
        VariabelModel GetVariabel(int IdVariabel, out string oMessage);
        string AddVariabel(int IdUser, int IdJenisVariabel, string Nama, int Presentase);
        string EditVariabel(int IdUser, VariabelModel Data);
        string DeleteVariabel(int IdUser, int IdVariabel);
        List<IndikatorListModel> GetIndikators(out string oMessage);
        IndikatorModel GetIndikator(int IdIndikator, out string oMessage);
        string AddIndikator(int IdUser, int IdVariabel, string Nama, int Type);
        string EditIndikator(int IdUser, IndikatorModel Data);
        string DeleteIndikator(int IdUser, int IdIndikator);
        List<PertanyaanListModel> GetPertanyaans(out string oMessage);
        PertanyaanModel GetPertanyaan(int IdPertanyaan, out string oMessage);
        /// <summary>
        /// BobotDefault may be null, as in TbPertanyaan.
        /// </summary>
        string AddPertanyaan(int IdUser, int IdIndikator, string Pertanyaan, int? BobotDefault, int IdJenisLokpri);
        string EditPertanyaan(int IdUser, PertanyaanModel Data);
        string DeletePertanyaan(int IdUser, int IdPertanyaan);
        List<JenisVariabelModel> GetJenisVariabels(out string oMessage);
    }
}
