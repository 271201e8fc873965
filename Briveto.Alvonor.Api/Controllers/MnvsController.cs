/*
 * Exposes api/Mnvs endpoints that forward to IMnvService and wrap each result in a ResponseModel.
 * Here the service call returns the message and hands any data back through an out parameter. A
 * null or empty message means success.
 */
using Microsoft.AspNetCore.Mvc;
using Briveto.Alvonor.Models.Mnv;
using Briveto.Alvonor.Models.UserApp;
using Briveto.Alvonor.Services;
using System.Collections.Generic;


namespace Briveto.Alvonor.Api.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class MnvsController : ControllerBase
    {
        private readonly IMnvService mnvService;

        public MnvsController(IMnvService MnvService)
        {
            mnvService = MnvService;
        }

        [HttpGet("GetMonevSpasial", Name = "GetMonevSpasialWeb")]
        public ResponseModel<DashboardMonevModel> GetMonevSpasial(int Tahun)
        {
            // Tahun binds from the query string. Hasil is set through the out parameter and is
            // returned even when the message reports failure.
            var RetMessage = mnvService.GetMonevSpasial(Tahun, out DashboardMonevModel Hasil);
            var oRet = new ResponseModel<DashboardMonevModel>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpPost("AddMonev", Name = "AddMonevWeb")]
        public ResponseModel<AddMoneVModel> AddMonev(int IdUser, int IdPegawai, int IdJenisLokpri)
        {
            // All three ids come from the query string, and the created result comes back through
            // out Hasil.
            var RetMessage = mnvService.AddMonev(IdUser, IdPegawai, IdJenisLokpri, out AddMoneVModel Hasil);
            var oRet = new ResponseModel<AddMoneVModel>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = Hasil
            };
            return oRet;
        }

        [HttpPost("AddJawaban", Name = "AddJawabanWeb")]
        public ResponseModel<string> AddJawaban(int IdUser, List<EditJawabanModel> Data)
        {
            // The list binds from the JSON body while IdUser comes from the query string. Data is
            // the empty string rather than null.
            var RetMessage = mnvService.AddJawaban(IdUser, Data);
            var oRet = new ResponseModel<string>()
            {
                IsSuccess = string.IsNullOrEmpty(RetMessage),
                ReturnMessage = RetMessage,
                Data = string.Empty
            };
            return oRet;
        }

    }
}
