/*
 * Connections, error logging with message return, and the current local time.
 */
using System;
using System.Data;

namespace Briveto.Alvonor.Services
{
    public interface ICommonService
    {
        IDbConnection DbConnection();
        string GetErrorMessage(string Name, Exception ex);
        DateTime GetCurrdate();
    }
}
