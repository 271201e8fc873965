/*
 * Shapes for the monitoring dashboard and the questionnaire. Dashboard query rows arrive as
 * MonevSpasialTempModel. Their shared MonevSpasialBaseModel fields are copied into table rows and
 * GeoJSON feature properties, which DashboardMonevModel returns along with graph counts and map
 * settings. The questionnaire side is a tree of variables, indicators and questions carrying
 * answer fields, and EditJawabanModel is the flat shape that AddJawaban takes to save answers.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Briveto.Alvonor.Models.Mnv
{
    #region dashboard
    public class DashboardMonevModel
    {
        public Graph1Model GraphInput { get; set; }
        public Graph2Model GraphCiq { get; set; }
        public Graph2Model GraphPap { get; set; }
        public MonevSpasialTableModel DataTable { get; set; }
        public MonevSpasialMapModel Map { get; set; }
    }

    public class Graph1Model
    {
        public int JmlInput { get; set; }
        public int JmlBlmInput { get; set; }
    }

    public class Graph2Model
    {
        public int Under25 { get; set; }
        public int Between25_75 { get; set; }
        public int Up75 { get; set; }
    }

    public class MonevSpasialTableModel
    {
        /// <summary>
        /// ListColumn describes the table's columns and ListData holds one row per sub-district.
        /// </summary>
        public List<TableColumnModel> ListColumn { get; set; }
        public List<MonevSpasialTableListModel> ListData { get; set; }
    }

    public class TableColumnModel
    {
        /// <summary>
        /// FieldDisplay says whether the column is shown, the role GroupName "true" plays on the
        /// row properties below.
        /// </summary>
        public string FieldName { get; set; }
        public string FieldAlias { get; set; }
        public bool FieldDisplay { get; set; }
    }

    public class MonevSpasialMapModel
    {
        public string LayerName { get; set; }
        public int ZoomLevel { get; set; }
        public PointModel CenterPoint { get; set; }
        public MonevSpasialGJsonModel GJson { get; set; }
    }

    public class PointModel
    {
        public double Lon { get; set; }
        public double Lat { get; set; }
    }

    public class MonevSpasialGJsonModel
    {
        /// <summary>
        /// Lower-case names, so that JSON written with names as declared has the GeoJSON members
        /// type and features.
        /// </summary>
        public string type { get; set; }
        public List<MonevSpasialFeatureModel> features { get; set; }
    }

    public class MonevSpasialFeatureModel
    {
        public string type { get; set; }
        public PointGeometryModel geometry { get; set; }
        public MonevSpasialPropertyModel properties { get; set; }
    }

    /// <summary>
    /// A point as st_asgeojson writes it.
    /// </summary>
    public class PointGeometryModel
    {
        public string type { get; set; }
        /// <summary>
        /// GeoJSON puts longitude first, so a point reads [Lon, Lat], for example [96.1, 2.1].
        /// </summary>
        public double[] coordinates { get; set; }
    }

    /// <summary>
    /// One sub-district of the dashboard. The Display attributes mark the columns of the
    /// dashboard's table: GroupName "true" shows a column.
    /// </summary>
    public class MonevSpasialBaseModel
    {
        public MonevSpasialBaseModel()
        {
        }

        /// <summary>
        /// Copies each of the ten shared properties. A property added to this class must be added
        /// here too, or table rows and map features built from a query row will leave it at its
        /// default.
        /// </summary>
        public MonevSpasialBaseModel(MonevSpasialBaseModel Data)
        {
            Provinsi = Data.Provinsi;
            Kabupaten = Data.Kabupaten;
            Kecamatan = Data.Kecamatan;
            Pegawai = Data.Pegawai;
            Jabatan = Data.Jabatan;
            TanggalInput = Data.TanggalInput;
            Rata2Ciq = Data.Rata2Ciq;
            Rata2Pap = Data.Rata2Pap;
            Lon = Data.Lon;
            Lat = Data.Lat;
        }

        [Display(Name = "Provinsi", GroupName = "true")]
        public string Provinsi { get; set; }
        [Display(Name = "Kabupaten", GroupName = "true")]
        public string Kabupaten { get; set; }
        [Display(Name = "Kecamatan", GroupName = "true")]
        public string Kecamatan { get; set; }
        [Display(Name = "Pegawai", GroupName = "true")]
        public string Pegawai { get; set; }
        [Display(Name = "Jabatan", GroupName = "true")]
        public string Jabatan { get; set; }
        [Display(Name = "Tanggal Input", GroupName = "true")]
        public string TanggalInput { get; set; }
        [Display(Name = "Rata-rata CIQ", GroupName = "true")]
        public double? Rata2Ciq { get; set; }
        [Display(Name = "Rata-rata PAP", GroupName = "true")]
        public double? Rata2Pap { get; set; }
        /// <summary>
        /// Lon and Lat have no GroupName, so they travel with each row but are not shown as
        /// columns.
        /// </summary>
        [Display(Name = "Lon")]
        public double Lon { get; set; }
        [Display(Name = "Lat")]
        public double Lat { get; set; }
    }

    public class MonevSpasialTableListModel : MonevSpasialBaseModel
    {
        /// <summary>
        /// There is no parameterless constructor, so a table row is always made from an existing
        /// base row.
        /// </summary>
        public MonevSpasialTableListModel(MonevSpasialBaseModel Data) : base(Data)
        {
        }
    }

    public class MonevSpasialPropertyModel : MonevSpasialBaseModel
    {
        public MonevSpasialPropertyModel(MonevSpasialBaseModel Data) : base(Data)
        {
        }

        /// <summary>
        /// Styling fields that sit in a feature's properties beside the shared row fields.
        /// </summary>
        public string marker_color { get; set; }
        public string marker_size { get; set; }
        public string marker_symbol { get; set; }
    }

    /// <summary>
    /// One row of the dashboard query, mapped by column alias.
    /// </summary>
    public class MonevSpasialTempModel : MonevSpasialBaseModel
    {
        // The query names the province column Prov.
        public string Prov { get { return Provinsi; } set { Provinsi = value; } }
        /// <summary>
        /// Holds the row's location as GeoJSON text, the form PointGeometryModel describes.
        /// </summary>
        public string GJson { get; set; }
    }
    #endregion

    #region questionnaire
    public class AddMoneVModel
    {
        public bool IsEdit { get; set; }
        public int IdMonev { get; set; }
        /// <summary>
        /// Nests variables, then their indicators, then their questions, with each question
        /// carrying the answer fields.
        /// </summary>
        public List<JawabanVariabelModel> Jawabans { get; set; }
    }

    public class JawabanVariabelModel
    {
        public int IdVariable { get; set; }
        public string Variabel { get; set; }
        public int IdJenisVariabel { get; set; }
        public string JenisVariabel { get; set; }
        public List<JawabanIndikatorModel> Indikators { get; set; }
    }

    public class JawabanIndikatorModel
    {
        public int IdIndikator { get; set; }
        public string Indikator { get; set; }
        public int Type { get; set; }
        public List<JawabanPertanyaanModel> Pertanyaans { get; set; }
    }

    /// <summary>
    /// One answer's fields, as read back and as saved.
    /// </summary>
    public abstract class JawabanModel
    {
        /// <summary>
        /// These mirror the TbJawaban columns of the same names and types.
        /// </summary>
        public int IdJawaban { get; set; }
        public int IdMonevDetil { get; set; }
        public int? Ketersediaan { get; set; }
        public double? BobotKetersediaan { get; set; }
        public int? Kecukupan { get; set; }
        public double? BobotKecukupan { get; set; }
        public int? Kondisi { get; set; }
        public double? BobotKondisi { get; set; }
        public int? Kebutuhan { get; set; }
        public int? Keterisian { get; set; }
        public int? Jumlah { get; set; }
    }

    public class JawabanPertanyaanModel : JawabanModel
    {
        public int IdPertanyaan { get; set; }
        public string Pertanyaan { get; set; }
        /// <summary>
        /// BobotNilai and JumlahBobotNilai exist only on the read shape; EditJawabanModel does not
        /// carry them.
        /// </summary>
        public double? BobotNilai { get; set; }
        public int? JumlahBobotNilai { get; set; }
        public int IdJenisLokpri { get; set; }
        public string JenisLokpri { get; set; }
    }

    public class EditJawabanModel : JawabanModel
    {
        /// <summary>
        /// Each answer to save names its own IdMonev, since AddJawaban takes one flat list.
        /// </summary>
        public int IdMonev { get; set; }
        public int Type { get; set; }
        public double? BobotDefault { get; set; }
    }
    #endregion
}
