/*
 * Maps the wil schema's three-level region hierarchy: each kabupaten points at its provinsi by
 * IdProvinsi, and each kecamatan points at its kabupaten by IdKabupaten. None of these tables
 * carries audit columns. A kecamatan's address and coordinates live in org.tb_kecamatan_profil
 * under the same IdKecamatan.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Briveto.Alvonor.Entities.Wil
{
    [Table("tb_provinsi", Schema = "wil")]
    public class TbProvinsi
    {
        [Key, Column("id_provinsi")] public int IdProvinsi { get; set; }
        [Column("kode")] public string Kode { get; set; }
        [Column("nama")] public string Nama { get; set; }
    }

    [Table("tb_kabupaten", Schema = "wil")]
    public class TbKabupaten
    {
        [Key, Column("id_kabupaten")] public int IdKabupaten { get; set; }
        [Column("id_provinsi")] public int IdProvinsi { get; set; }
        [Column("kode")] public string Kode { get; set; }
        [Column("nama")] public string Nama { get; set; }
    }

    [Table("tb_kecamatan", Schema = "wil")]
    public class TbKecamatan
    {
        [Key, Column("id_kecamatan")] public int IdKecamatan { get; set; }
        [Column("id_kabupaten")] public int IdKabupaten { get; set; }
        [Column("kode")] public string Kode { get; set; }
        [Column("nama")] public string Nama { get; set; }
    }
}
