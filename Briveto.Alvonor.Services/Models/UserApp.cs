/*
 * Holds the envelope the tests read API answers into, and the account shapes: UserAddModel for
 * creating a user and UserModel for editing one. UserModel adds the IdUser that EditUser uses to
 * look up the row.
 */
namespace Briveto.Alvonor.Models.UserApp
{
    public class ResponseModel<T>
    {
        public bool IsSuccess { get; set; }
        public string ReturnMessage { get; set; }
        public T Data { get; set; }
    }

    public class UserAddModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public string MobileNumber { get; set; }
        public string FileImage { get; set; }
        public string Roles { get; set; }
    }

    public class UserModel : UserAddModel
    {
        public int IdUser { get; set; }
    }
}
