/*
 * Maps public.tb_user, with its audit columns inherited from AuditEntity. UserAppService copies
 * every field except IdUser from the request models. IdUser is the key that Insert returns as the
 * new user's id, and TbPegawaiKecamatan reuses that same id as its IdPegawai.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Briveto.Alvonor.Entities.Public
{
    [Table("tb_user", Schema = "public")]
    public class TbUser : AuditEntity
    {
        [Key, Column("id_user")] public int IdUser { get; set; }
        [Column("username")] public string Username { get; set; }
        [Column("password")] public string Password { get; set; }
        [Column("email")] public string Email { get; set; }
        [Column("first_name")] public string FirstName { get; set; }
        [Column("middle_name")] public string MiddleName { get; set; }
        [Column("last_name")] public string LastName { get; set; }
        [Column("address")] public string Address { get; set; }
        [Column("phone_number")] public string PhoneNumber { get; set; }
        [Column("mobile_number")] public string MobileNumber { get; set; }
        [Column("file_image")] public string FileImage { get; set; }
        [Column("roles")] public string Roles { get; set; }
    }
}
