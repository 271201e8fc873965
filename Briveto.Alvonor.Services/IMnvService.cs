/*
 * Dashboard and questionnaire operations, each returning a message string with data in out
 * parameters or a list to save.
 */
using Briveto.Alvonor.Models.Mnv;
using System.Collections.Generic;

namespace Briveto.Alvonor.Services
{
    public interface IMnvService
    {
        string GetMonevSpasial(int Tahun, out DashboardMonevModel oData);
        string AddMonev(int IdUser, int IdPegawai, int IdJenisLokpri, out AddMoneVModel oJawaban);
        string AddJawaban(int IdUser, List<EditJawabanModel> Data);
    }
}
