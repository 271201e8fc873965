/*
 * User account writes that take the caller's connection, so they join the caller's open
 * transaction.
 */
using Briveto.Alvonor.Models.UserApp;
using System.Data;

namespace Briveto.Alvonor.Services
{
    public interface IUserAppService
    {
        string AddUser(IDbConnection con, int IdUser, UserAddModel DataUser, out int IdNewUser);
        string EditUser(IDbConnection con, int IdUser, UserModel DataUser);
    }
}
