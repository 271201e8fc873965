using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Briveto.Alvonor.Entities.Org
{
    /// <summary>
    /// The office of a sub-district. The table's geom point is derived by the database from
    /// longitude and latitude, so it has no property here.
    /// </summary>
    [Table("tb_kecamatan_profil", Schema = "org")]
    public class TbKecamatanProfil
    {
        [Key, Column("id_kecamatan")] public int IdKecamatan { get; set; }
        [Column("alamat")] public string Alamat { get; set; }
        [Column("longitude")] public double? Longitude { get; set; }
        [Column("latitude")] public double? Latitude { get; set; }
    }

    [Table("tb_jabatan", Schema = "org")]
    public class TbJabatan
    {
        [Key, Column("id_jabatan")] public int IdJabatan { get; set; }
        [Column("kode")] public string Kode { get; set; }
        [Column("nama")] public string Nama { get; set; }
    }

    /// <summary>
    /// A staff member's position and sub-district, keyed by the user's own id.
    /// </summary>
    [Table("tb_pegawai_kecamatan", Schema = "org")]
    public class TbPegawaiKecamatan
    {
        [Key, Column("id_pegawai")] public int IdPegawai { get; set; }
        [Column("id_jabatan")] public int IdJabatan { get; set; }
        [Column("id_kecamatan")] public int IdKecamatan { get; set; }
    }
}
