using Dapper;
using Briveto.Alvonor.Entities.Public;
using Briveto.Alvonor.Models.UserApp;
using System.Data;

namespace Briveto.Alvonor.Services
{
    /// <summary>
    /// Writes user accounts on the caller's open connection, inside the caller's transaction. A
    /// database failure is not caught here: it reaches the caller's own catch as its message.
    /// </summary>
    public class UserAppService : IUserAppService
    {
        private readonly ICommonService commonService;

        public UserAppService(ICommonService CommonService)
        {
            commonService = CommonService;
        }

        public string AddUser(IDbConnection con, int IdUser, UserAddModel DataUser, out int IdNewUser)
        {
            IdNewUser = 0;
            if (string.IsNullOrEmpty(DataUser.Username))
            {
                return "username tidak boleh kosong";
            }
            if (string.IsNullOrEmpty(DataUser.Password))
            {
                return "password tidak boleh kosong";
            }

            TbUser model = new TbUser()
            {
                CreatedBy = IdUser,
                CreatedDate = commonService.GetCurrdate()
            };
            SetUser(model, DataUser);
            // A taken username is refused by the table's unique key.
            IdNewUser = con.Insert<TbUser>(model).Value;
            return string.Empty;
        }

        /// <summary>
        /// An empty password keeps the stored one, since the edit form gets the password empty.
        /// </summary>
        public string EditUser(IDbConnection con, int IdUser, UserModel DataUser)
        {
            if (string.IsNullOrEmpty(DataUser.Username))
            {
                return "username tidak boleh kosong";
            }

            var model = con.Get<TbUser>(DataUser.IdUser);
            if (model == null)
            {
                return "data tidak ada";
            }

            string password = model.Password;
            SetUser(model, DataUser);
            if (string.IsNullOrEmpty(DataUser.Password))
            {
                model.Password = password;
            }
            model.UpdatedBy = IdUser;
            model.UpdatedDate = commonService.GetCurrdate();
            con.Update<TbUser>(model);
            return string.Empty;
        }

        private void SetUser(TbUser model, UserAddModel DataUser)
        {
            model.Username = DataUser.Username;
            model.Password = DataUser.Password;
            model.Email = DataUser.Email;
            model.FirstName = DataUser.FirstName;
            model.MiddleName = DataUser.MiddleName;
            model.LastName = DataUser.LastName;
            model.Address = DataUser.Address;
            model.PhoneNumber = DataUser.PhoneNumber;
            model.MobileNumber = DataUser.MobileNumber;
            model.FileImage = DataUser.FileImage;
            model.Roles = DataUser.Roles;
        }
    }
}
