/*
 * Maps the mnv schema in three groups: questionnaire data, the questionnaire template and the
 * weight lookup tables. A TbMonev row belongs to one staff member and has TbMonevDetil rows, each
 * tying it to one TbVariabel. A TbJawaban row answers one TbPertanyaan within one detail row. The
 * template runs by id from TbJenisVariabel to TbVariabel to TbIndikator to TbPertanyaan, and each
 * question also points at a TbJenisLokpri.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Briveto.Alvonor.Entities.Mnv
{
    #region questionnaire
    /// <summary>
    /// A questionnaire header. The table's rata_rata_ciq and rata_rata_pap are read by the
    /// dashboard as stored and are not written through this entity.
    /// </summary>
    [Table("tb_monev", Schema = "mnv")]
    public class TbMonev : AuditEntity
    {
        [Key, Column("id_monev")] public int IdMonev { get; set; }
        [Column("id_pegawai")] public int IdPegawai { get; set; }
    }

    [Table("tb_monev_detil", Schema = "mnv")]
    public class TbMonevDetil : AuditEntity
    {
        [Key, Column("id_monev_detil")] public int IdMonevDetil { get; set; }
        [Column("id_monev")] public int IdMonev { get; set; }
        [Column("id_variabel")] public int IdVariabel { get; set; }
    }

    /// <summary>
    /// An answer row has no audit columns, so creator and dates are kept only on its TbMonevDetil
    /// and TbMonev.
    /// </summary>
    [Table("tb_jawaban", Schema = "mnv")]
    public class TbJawaban
    {
        [Key, Column("id_jawaban")] public int IdJawaban { get; set; }
        [Column("id_monev_detil")] public int IdMonevDetil { get; set; }
        [Column("id_pertanyaan")] public int IdPertanyaan { get; set; }
        /// <summary>
        /// Ketersediaan, Kecukupan and Kondisi are each a nullable int paired with a nullable
        /// double weight, so a part with no value is stored as null rather than 0.
        /// </summary>
        [Column("ketersediaan")] public int? Ketersediaan { get; set; }
        [Column("bobot_ketersediaan")] public double? BobotKetersediaan { get; set; }
        [Column("kecukupan")] public int? Kecukupan { get; set; }
        [Column("bobot_kecukupan")] public double? BobotKecukupan { get; set; }
        [Column("kondisi")] public int? Kondisi { get; set; }
        [Column("bobot_kondisi")] public double? BobotKondisi { get; set; }
        [Column("kebutuhan")] public int? Kebutuhan { get; set; }
        [Column("keterisian")] public int? Keterisian { get; set; }
        [Column("jumlah")] public int? Jumlah { get; set; }
        [Column("bobot_nilai")] public double? BobotNilai { get; set; }
        [Column("jumlah_bobot_nilai")] public int? JumlahBobotNilai { get; set; }
    }
    #endregion

    #region template
    [Table("tb_jenis_lokpri", Schema = "mnv")]
    public class TbJenisLokpri
    {
        [Key, Column("id_jenis_lokpri")] public int IdJenisLokpri { get; set; }
        [Column("nama")] public string Nama { get; set; }
    }

    [Table("tb_jenis_variabel", Schema = "mnv")]
    public class TbJenisVariabel
    {
        [Key, Column("id_jenis_variabel")] public int IdJenisVariabel { get; set; }
        [Column("nama")] public string Nama { get; set; }
    }

    [Table("tb_variabel", Schema = "mnv")]
    public class TbVariabel : AuditEntity
    {
        [Key, Column("id_variabel")] public int IdVariabel { get; set; }
        [Column("id_jenis_variabel")] public int IdJenisVariabel { get; set; }
        [Column("nama")] public string Nama { get; set; }
        [Column("presentase")] public int Presentase { get; set; }
    }

    [Table("tb_indikator", Schema = "mnv")]
    public class TbIndikator : AuditEntity
    {
        [Key, Column("id_indikator")] public int IdIndikator { get; set; }
        [Column("id_variabel")] public int IdVariabel { get; set; }
        [Column("nama")] public string Nama { get; set; }
        /// <summary>
        /// Type is a plain int code with no lookup table here; JawabanIndikatorModel and
        /// EditJawabanModel carry it along with answers.
        /// </summary>
        [Column("type")] public int Type { get; set; }
    }

    [Table("tb_pertanyaan", Schema = "mnv")]
    public class TbPertanyaan : AuditEntity
    {
        [Key, Column("id_pertanyaan")] public int IdPertanyaan { get; set; }
        [Column("id_indikator")] public int IdIndikator { get; set; }
        [Column("pertanyaan")] public string Pertanyaan { get; set; }
        [Column("bobot_default")] public int? BobotDefault { get; set; }
        /// <summary>
        /// This is the same kind of id that IMnvService.AddMonev takes.
        /// </summary>
        [Column("id_jenis_lokpri")] public int IdJenisLokpri { get; set; }
    }
    #endregion

    #region bobot
    /// <summary>
    /// Holds the columns the three weight tables share. It has no Table or Key, so each subclass
    /// names its own table and key column. Status is a plain int whose values are not defined here.
    /// </summary>
    public abstract class BobotEntity : AuditEntity
    {
        [Column("nama")] public string Nama { get; set; }
        [Column("bobot")] public double Bobot { get; set; }
        [Column("status")] public int Status { get; set; }
    }

    [Table("tb_bobot_kecukupan", Schema = "mnv")]
    public class TbBobotKecukupan : BobotEntity
    {
        [Key, Column("id_bobot_kecukupan")] public int IdBobotKecukupan { get; set; }
    }

    [Table("tb_bobot_ketersediaan", Schema = "mnv")]
    public class TbBobotKetersediaan : BobotEntity
    {
        [Key, Column("id_bobot_ketersediaan")] public int IdBobotKetersediaan { get; set; }
    }

    [Table("tb_bobot_kondisi", Schema = "mnv")]
    public class TbBobotKondisi : BobotEntity
    {
        [Key, Column("id_bobot_kondisi")] public int IdBobotKondisi { get; set; }
    }
    #endregion
}
