/*
 * Exposes HTTP endpoints under api/MasterWilOrgs for reading and maintaining Provinsi, Kabupaten,
 * Kecamatan, Jabatan and Pegawai records. Each endpoint calls exactly one IMasterService method
 * and wraps the outcome in a ResponseModel. IsSuccess is true exactly when the service's message
 * is null or empty. Read actions get their data as the return value and the message through an out
 * parameter. Add, edit and delete actions get only a message back and leave Data null. The
 * controller keeps no state besides the injected service, so there is no required call order
 * between actions.
 */
using Microsoft.AspNetCore.Mvc;
using Briveto.Alvonor.Models.Master;
using Briveto.Alvonor.Models.UserApp;
using Briveto.Alvonor.Services;
using System.Collections.Generic;


namespace Briveto.Alvonor.Api.Controllers
{
    /// <summary>
    /// [controller] resolves to MasterWilOrgs, so each action is reached at api/MasterWilOrgs/ plus
    /// its template. ApiController makes simple parameters bind from the query string and complex
    /// model parameters from the request body. It also rejects a request with invalid model state
    /// with a 400 before the action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class MasterWilOrgsController : ControllerBase
    {
        /// <summary>
        /// This is the only dependency, supplied by the DI container through the constructor; every
        /// action delegates to it.
        /// </summary>
        private readonly IMasterService masterService;

        public MasterWilOrgsController(IMasterService MasterService)
        {
            masterService = MasterService;
        }

        /// <summary>
        /// The Name gives the route an identifier for URL generation, and route names must be
        /// unique across the app.
        /// </summary>
        [HttpGet("GetProvinsis", Name = "GetProvinsisWeb")]
        public ResponseModel<List<ProvinsiModel>> GetProvinsis()
        {
            // The service returns the list and reports failure through RetMessage. A null or empty
            // message gives IsSuccess true. A non-empty message gives IsSuccess false and is
            // passed on unchanged in ReturnMessage, while Data still carries whatever the service
            // returned.
            var Hasil = masterService.GetProvinsis(out string RetMessage);
            var oRet = new ResponseModel<List<ProvinsiModel>>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpGet("GetProvinsi", Name = "GetProvinsiWeb")]
        public ResponseModel<ProvinsiModel> GetProvinsi(int IdProvinsi)
        {
            // IdProvinsi is read from the query string, e.g. GET
            // api/MasterWilOrgs/GetProvinsi?IdProvinsi=5.
            var Hasil = masterService.GetProvinsi(IdProvinsi, out string RetMessage);
            var oRet = new ResponseModel<ProvinsiModel>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpPost("AddProvinsi", Name = "AddProvinsiWeb")]
        public ResponseModel<string> AddProvinsi(string Kode, string Nama)
        {
            // Kode and Nama are simple strings, so despite the POST they bind from the query
            // string rather than a body. The service returns only a message, which is empty on
            // success.
            var Hasil = masterService.AddProvinsi(Kode, Nama);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("EditProvinsi", Name = "EditProvinsiWeb")]
        public ResponseModel<string> EditProvinsi(ProvinsiModel Data)
        {
            // ProvinsiModel is a complex type, so it is read from the JSON body and the whole
            // model is handed to the service.
            var Hasil = masterService.EditProvinsi(Data);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("DeleteProvinsi", Name = "DeleteProvinsiWeb")]
        public ResponseModel<string> DeleteProvinsi(int IdProvinsi)
        {
            // Delete is exposed as a POST with the id in the query string. Data stays null because
            // the service returns only a message.
            var Hasil = masterService.DeleteProvinsi(IdProvinsi);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpGet("GetKabupatens", Name = "GetKabupatensWeb")]
        public ResponseModel<List<KabupatenModel>> GetKabupatens(int IdProvinsi)
        {
            // The provinsi id and the out message go to the service, and success is judged the
            // same way as in GetProvinsis.
            var Hasil = masterService.GetKabupatens(IdProvinsi, out string RetMessage);
            var oRet = new ResponseModel<List<KabupatenModel>>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpGet("GetKabupaten", Name = "GetKabupatenWeb")]
        public ResponseModel<KabupatenModel> GetKabupaten(int IdKabupaten)
        {
            var Hasil = masterService.GetKabupaten(IdKabupaten, out string RetMessage);
            var oRet = new ResponseModel<KabupatenModel>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpPost("AddKabupaten", Name = "AddKabupatenWeb")]
        public ResponseModel<string> AddKabupaten(int IdProvinsi, string Kode, string Nama)
        {
            // IdProvinsi is passed to the service first, ahead of Kode and Nama, all three taken
            // from the query string.
            var Hasil = masterService.AddKabupaten(IdProvinsi, Kode, Nama);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("EditKabupaten", Name = "EditKabupatenWeb")]
        public ResponseModel<string> EditKabupaten(KabupatenModel Data)
        {
            // KabupatenModel comes from the JSON body, as with EditProvinsi.
            var Hasil = masterService.EditKabupaten(Data);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("DeleteKabupaten", Name = "DeleteKabupatenWeb")]
        public ResponseModel<string> DeleteKabupaten(int IdKabupaten)
        {
            var Hasil = masterService.DeleteKabupaten(IdKabupaten);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpGet("GetKecamatans", Name = "GetKecamatansWeb")]
        public ResponseModel<List<KecamatanEditModel>> GetKecamatans(int IdKabupaten)
        {
            // Kecamatan reads return KecamatanEditModel, the same type EditKecamatan accepts, so a
            // client can send a fetched record back after changing it.
            var Hasil = masterService.GetKecamatans(IdKabupaten, out string RetMessage);
            var oRet = new ResponseModel<List<KecamatanEditModel>>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpGet("GetKecamatan", Name = "GetKecamatanWeb")]
        public ResponseModel<KecamatanEditModel> GetKecamatan(int IdKecamatan)
        {
            var Hasil = masterService.GetKecamatan(IdKecamatan, out string RetMessage);
            var oRet = new ResponseModel<KecamatanEditModel>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpPost("AddKecamatan", Name = "AddKecamatanWeb")]
        public ResponseModel<string> AddKecamatan(int IdKabupaten, string Kode, string Nama, string Alamat, double? Longitude, double? Latitude)
        {
            // All six values bind from the query string. Longitude and Latitude are nullable, so a
            // request may omit coordinates and the service then receives null for them.
            var Hasil = masterService.AddKecamatan(IdKabupaten, Kode, Nama, Alamat, Longitude, Latitude);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("EditKecamatan", Name = "EditKecamatanWeb")]
        public ResponseModel<string> EditKecamatan(KecamatanEditModel Data)
        {
            var Hasil = masterService.EditKecamatan(Data);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("DeleteKecamatan", Name = "DeleteKecamatanWeb")]
        public ResponseModel<string> DeleteKecamatan(int IdKecamatan)
        {
            var Hasil = masterService.DeleteKecamatan(IdKecamatan);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpGet("GetJabatans", Name = "GetJabatansWeb")]
        public ResponseModel<List<JabatanModel>> GetJabatans()
        {
            // This follows the same read pattern as GetProvinsis and takes no parent id.
            var Hasil = masterService.GetJabatans(out string RetMessage);
            var oRet = new ResponseModel<List<JabatanModel>>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpGet("GetJabatan", Name = "GetJabatanWeb")]
        public ResponseModel<JabatanModel> GetJabatan(int IdJabatan)
        {
            var Hasil = masterService.GetJabatan(IdJabatan, out string RetMessage);
            var oRet = new ResponseModel<JabatanModel>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpPost("AddJabatan", Name = "AddJabatanWeb")]
        public ResponseModel<string> AddJabatan(string Kode, string Nama)
        {
            var Hasil = masterService.AddJabatan(Kode, Nama);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("EditJabatan", Name = "EditJabatanWeb")]
        public ResponseModel<string> EditJabatan(JabatanModel Data)
        {
            var Hasil = masterService.EditJabatan(Data);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("DeleteJabatan", Name = "DeleteJabatanWeb")]
        public ResponseModel<string> DeleteJabatan(int IdJabatan)
        {
            var Hasil = masterService.DeleteJabatan(IdJabatan);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpGet("GetPegawaiKecamatans", Name = "GetPegawaiKecamatansWeb")]
        public ResponseModel<List<PegawaiListModel>> GetPegawaiKecamatans()
        {
            // Three list actions return PegawaiListModel rows. This one takes no argument, while
            // the next two pass a kecamatan id or a jabatan id to the service.
            var Hasil = masterService.GetPegawaiKecamatans(out string RetMessage);
            var oRet = new ResponseModel<List<PegawaiListModel>>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpGet("GetPegawaiKecamatansByKecamatan", Name = "GetPegawaiKecamatansByKecamatanWeb")]
        public ResponseModel<List<PegawaiListModel>> GetPegawaiKecamatansByKecamatan(int IdKecamatan)
        {
            var Hasil = masterService.GetPegawaiKecamatansByKecamatan(IdKecamatan, out string RetMessage);
            var oRet = new ResponseModel<List<PegawaiListModel>>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpGet("GetPegawaiKecamatansByJabatan", Name = "GetPegawaiKecamatansByJabatanWeb")]
        public ResponseModel<List<PegawaiListModel>> GetPegawaiKecamatansByJabatan(int IdJabatan)
        {
            var Hasil = masterService.GetPegawaiKecamatansByJabatan(IdJabatan, out string RetMessage);
            var oRet = new ResponseModel<List<PegawaiListModel>>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpGet("GetPegawaiKecamatan", Name = "GetPegawaiKecamatanWeb")]
        public ResponseModel<PegawaiJabatanModel> GetPegawaiKecamatan(int IdPegawai)
        {
            // The single-record read returns PegawaiJabatanModel. This type differs from the list
            // rows and from the PegawaiModel and PegawaiEditModel used for writes.
            var Hasil = masterService.GetPegawaiKecamatan(IdPegawai, out string RetMessage);
            var oRet = new ResponseModel<PegawaiJabatanModel>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpPost("AddPegawaiKecamatan", Name = "AddPegawaiKecamatanWeb")]
        public ResponseModel<string> AddPegawaiKecamatan(PegawaiModel Data)
        {
            // The acting user's id is fixed at 1 for every call and goes to the service as its
            // first argument.
            int CurrIdUser = 1;

            // The whole PegawaiModel comes from the body. Its IdJabatan and IdKecamatan are also
            // passed as separate arguments, read from that same model.
            var Hasil = masterService.AddPegawaiKecamatan(CurrIdUser, Data, Data.IdJabatan,Data.IdKecamatan);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }

        [HttpPost("EditPegawai", Name = "EditPegawaiWeb")]
        public ResponseModel<string> EditPegawai(PegawaiEditModel Data)
        {

            int CurrIdUser = 1;
            // Copies the request's user fields into a new UserModel one by one, so a field added
            // to PegawaiEditModel reaches the service only if it is also copied here. IdUser takes
            // the value of IdPegawai, so the employee id doubles as the user id given to the
            // service.
            var NewUserData = new UserModel
            {
                Address = Data.Address,
                Email = Data.Email,
                FileImage = Data.FileImage,
                FirstName = Data.FirstName,
                LastName = Data.LastName,
                MiddleName = Data.MiddleName,
                MobileNumber = Data.MobileNumber,
                Password = Data.Password,
                PhoneNumber = Data.PhoneNumber,
                Roles = Data.Roles,
                Username = Data.Username,
                IdUser = Data.IdPegawai
            };

            // The jabatan and kecamatan ids travel beside the user data rather than inside it. The
            // action is named EditPegawai, but it calls EditPegawaiKecamatan.
            var Hasil = masterService.EditPegawaiKecamatan(CurrIdUser, NewUserData, Data.IdJabatan, Data.IdKecamatan);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(Hasil),
                ReturnMessage = Hasil,
                Data = null
            };
            return oRet;
        }
    }
}
