/*
 * Reads and writes monev data in PostgreSQL through Dapper, and builds a yearly dashboard and map
 * summary per sub-district. It also creates or reloads a questionnaire entry and saves its
 * answers. Every public method returns an empty string on success and a message otherwise. The two
 * that hand back data build their out model before any query runs. Connections, the current date
 * and error formatting come from the injected common service. AddMonev returns answer, detail and
 * monev ids, and AddJawaban looks those same ids up to store answers.
 */
using Dapper;
using Briveto.Alvonor.Models.Mnv;
using Briveto.Alvonor.Models.Master;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Data;
using Briveto.Alvonor.Entities.Mnv;
using Briveto.Alvonor.Entities.Org;
using Briveto.Alvonor.Entities.Wil;
using Npgsql;

namespace Briveto.Alvonor.Services
{
    /// <summary>
    /// Holds no state beyond the common service, so each call opens, uses and disposes its own
    /// connection.
    /// </summary>
    public class MnvService : IMnvService
    {
        /// <summary>
        /// Supplies database connections, the current date used for year checks and timestamps, and
        /// the formatter that turns caught exceptions into returned messages.
        /// </summary>
        private readonly ICommonService commonService;
        /// <summary>
        /// Prefixed to the method name to label the source passed to the error formatter, e.g.
        /// "MnvService.AddMonev".
        /// </summary>
        private readonly string ServiceName = "MnvService.";

        public MnvService(ICommonService CommonService)
        {
            commonService = CommonService;
        }

        #region support
        /// <summary>
        /// Builds a column list by reflecting over the public and non-public instance properties of
        /// the given type. A property without DisplayAttribute is shown under its own name. One
        /// with the attribute takes the attribute's Name as its alias, which is null if Name is
        /// unset. It is shown only when GroupName is exactly the string "true", so any other
        /// GroupName, or none, hides the column.
        /// </summary>
        private List<TableColumnModel> SetTableColumn(Type type)
        {
            List<TableColumnModel> tableColumnModels = new List<TableColumnModel>();

            PropertyInfo[] props = type.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < props.Length; i++)
            {

                string FieldName = props[i].Name;
                var displayAttribute = props[i].GetCustomAttribute(typeof(DisplayAttribute)) as DisplayAttribute;
                string FieldAlias = FieldName;
                bool FieldDisplay = true;
                if (displayAttribute != null)
                {
                    FieldAlias = displayAttribute.Name;
                    FieldDisplay = displayAttribute.GroupName == "true";
                }

                tableColumnModels.Add(new TableColumnModel()
                {
                    FieldName = FieldName,
                    FieldAlias = FieldAlias,
                    FieldDisplay = FieldDisplay
                });
            }
            List<TableColumnModel> newTableColumn = new List<TableColumnModel>();
            // A property named ActionScript, when present, is moved to the front and the rest keep
            // their reflected order: properties A, ActionScript, B come out as ActionScript, A, B.
            // Without it the reflected list is returned unchanged.
            TableColumnModel actionModel = tableColumnModels.Where(a => a.FieldName == "ActionScript").FirstOrDefault();
            if (actionModel != null)
            {
                newTableColumn.Add(actionModel);
                foreach (TableColumnModel x in tableColumnModels.Where(x => x.FieldName != actionModel.FieldName))
                {
                    newTableColumn.Add(x);
                }
            }
            else
            {
                newTableColumn = tableColumnModels;
            }
            return newTableColumn;
        }

        /// <summary>
        /// Returns an HTML link whose click calls zoomTo with longitude, latitude, the map object
        /// and a geometry type, using FieldName as the link text.
        /// </summary>
        private string SetActionScript(double Lon, double Lat, int GeomType, string FieldName)
        {
            // Only 1, 2 and 3 pass through as the zoom type; 0 and any other value, such as 5 or
            // -1, become 1.
            int GeomTypeZoom = GeomType;
            if (GeomType == 0)
            {
                GeomTypeZoom = 1;
            }
            switch (GeomType)
            {
                case 1:
                case 2:
                case 3:
                    break;

                default:
                    GeomTypeZoom = 1;
                    break;
            }
            // Coordinates are formatted with the current culture, and commas are turned into dots
            // so the JavaScript call receives numeric literals: under a comma-decimal culture
            // 106,83 becomes 106.83. Longitude goes first, then latitude.
            return string.Format(@"<a className= 'btn btn-outline-info' href ='javascript:void(0)' onClick ='zoomTo({0},{1},map,{2})'> {3} </a>"
                , Lon.ToString().Replace(",", "."), Lat.ToString().Replace(",", "."), GeomTypeZoom, FieldName);
        }
        #endregion

        /// <summary>
        /// Builds the dashboard for one year: counts of rows with and without an entry, Rata2Ciq
        /// and Rata2Pap score bands, and one table row plus one GeoJSON map feature per query row.
        /// Returns an empty string on success, a no-data message when the query yields no rows, or
        /// the formatted error. Because oData starts with zero counts and empty lists, the caller
        /// gets a usable model in every case.
        /// </summary>
        public string GetMonevSpasial(int Tahun, out DashboardMonevModel oData)
        {
            oData = new DashboardMonevModel()
            {
                GraphInput = new Graph1Model()
                {
                    JmlInput = 0,
                    JmlBlmInput = 0
                },
                GraphCiq = new Graph2Model()
                {
                    Under25 = 0,
                    Between25_75 = 0,
                    Up75 = 0,
                },
                GraphPap = new Graph2Model()
                {
                    Under25 = 0,
                    Between25_75 = 0,
                    Up75 = 0,
                },
                DataTable = new MonevSpasialTableModel()
                {
                    ListColumn = this.SetTableColumn(typeof(MonevSpasialTableListModel)),
                    ListData = new List<MonevSpasialTableListModel>()
                },
                Map = new MonevSpasialMapModel()
                {
                    LayerName = "Sebaran Monev Kecamatan",
                    ZoomLevel = 11,
                    CenterPoint = new PointModel()
                    {
                        Lon = -6.1831142,
                        Lat = 106.8301226
                    },
                    GJson = new MonevSpasialGJsonModel()
                    {
                        features = new List<MonevSpasialFeatureModel>(),
                        type = "FeatureCollection"
                    }
                }
            };
            try
            {
                // Lists every sub-district that has a profile row, with its regency and province,
                // left-joined to the monev entries of the requested year. A sub-district without
                // an entry still appears once, with null employee and score columns. One with
                // several entries in that year appears once per entry.
                string str = "";
                str += " select ";
                str += " 	prov.nama as Prov,";
                str += " 	kab.nama as Kabupaten,";
                str += " 	kec.nama as Kecamatan,";
                // In PostgreSQL, || gives null when first_name is null, which holds for every row
                // without a joined entry. Coalesce stops a missing middle or last name from doing
                // the same, and trim removes the leftover spaces.
                str += " 	trim(mon.first_name||' '||coalesce(mon.middle_name, '')||' '||coalesce(mon.last_name, '')) as Pegawai,";
                str += " 	mon.jabatan,";
                str += " 	(case when mon.created_date is null then '' else to_char(mon.created_date,'dd-mm-yyyy') end) as TanggalInput,";
                str += " 	mon.rata_rata_ciq as Rata2Ciq,";
                str += " 	mon.rata_rata_pap as Rata2Pap,";
                str += " 	kecf.longitude as Lon,";
                str += " 	kecf.latitude as Lat,";
                str += " 	st_asgeojson(kecf.geom) AS gjson";
                str += " from wil.tb_kecamatan kec";
                str += " join org.tb_kecamatan_profil kecf on kec.id_kecamatan = kecf.id_kecamatan";
                str += " join wil.tb_kabupaten kab on kec.id_kabupaten = kab.id_kabupaten";
                str += " join wil.tb_provinsi prov on kab.id_provinsi = prov.id_provinsi";
                str += " left join (";
                str += " 	select ";
                str += " 		b.id_kecamatan, d.first_name, d.middle_name, d.last_name,";
                str += " 	    c.nama as jabatan, a.created_date, a.rata_rata_ciq, a.rata_rata_pap";
                str += " 	from mnv.tb_monev a";
                str += " 	join org.tb_pegawai_kecamatan b on a.id_pegawai = b.id_pegawai";
                str += " 	join org.tb_jabatan c on b.id_jabatan = c.id_jabatan";
                str += " 	join public.tb_user d on b.id_pegawai = d.id_user";
                // The year becomes the text 01-01-<year>, parsed as day-month-year and truncated
                // to the year. It is compared with the entry's created date truncated the same
                // way, so any timestamp in that calendar year matches. Tahun is sent as a query
                // parameter.
                str += " 	where date_trunc('year', a.created_date) = date_trunc('year', to_date('01-01-' || cast(@Tahun as varchar),'dd-mm-yyyy'))";
                str += " ) mon on kec.id_kecamatan = mon.id_kecamatan";

                // The connection is not opened here; Dapper opens and closes it around the query.
                using (IDbConnection connection = commonService.DbConnection())
                {
                    IEnumerable<MonevSpasialTempModel> dataE = connection.Query<MonevSpasialTempModel>(str, new { Tahun });

                    // No rows means no sub-district profile exists at all, not that nobody entered
                    // data; the counts and lists then stay at their initial empty values.
                    if (dataE == null || dataE.Count() == 0)
                    {
                        return "data tidak ada";
                    }

                    // Rows are handled in province, regency, sub-district order, which sets the
                    // order of both the table rows and the map features.
                    foreach (MonevSpasialTempModel x in dataE.OrderBy(x => x.Provinsi).ThenBy(x => x.Kabupaten).ThenBy(x => x.Kecamatan))
                    {
                        // A non-null employee name marks a row that has an entry for the year;
                        // each row, not each sub-district, adds one to a count.
                        if (x.Pegawai != null)
                        {
                            oData.GraphInput.JmlInput += 1;
                        }
                        else
                        {
                            oData.GraphInput.JmlBlmInput += 1;
                        }
                        // Below 25 goes to Under25, above 75 to Up75, and 25 through 75 inclusive
                        // to Between25_75. For example, 20, 75 and 80 land in Under25,
                        // Between25_75 and Up75. The Rata2Pap bands below use the same limits.
                        if (x.Rata2Ciq < 25)
                        {
                            oData.GraphCiq.Under25 += 1;
                        }
                        else if (x.Rata2Ciq > 75)
                        {
                            oData.GraphCiq.Up75 += 1;
                        }
                        else
                        {
                            oData.GraphCiq.Between25_75 += 1;
                        }

                        if (x.Rata2Pap < 25)
                        {
                            oData.GraphPap.Under25 += 1;
                        }
                        else if (x.Rata2Pap > 75)
                        {
                            oData.GraphPap.Up75 += 1;
                        }
                        else
                        {
                            oData.GraphPap.Between25_75 += 1;
                        }

                        // One shared base model feeds both the table row and the marker
                        // properties, so both carry the same values.
                        var m1 = new MonevSpasialBaseModel()
                        {
                            Jabatan = x.Jabatan,
                            Kabupaten = x.Kabupaten,
                            Kecamatan = x.Kecamatan,
                            Pegawai = x.Pegawai,
                            Provinsi = x.Provinsi,
                            Rata2Ciq = x.Rata2Ciq,
                            Rata2Pap = x.Rata2Pap,
                            TanggalInput = x.TanggalInput,
                            Lat = x.Lat,
                            Lon = x.Lon
                        };

                        // The sub-district cell is replaced by a zoom link built from the row's
                        // coordinates with geometry type 1, with the sub-district name as its
                        // text.
                        var dataT = new MonevSpasialTableListModel(m1)
                        {
                            Kecamatan = SetActionScript(x.Lon, x.Lat, 1, x.Kecamatan)
                        };

                        oData.DataTable.ListData.Add(dataT);

                        var markProperty = new MonevSpasialPropertyModel(m1);
                        // Markers are red where the employee name is present and non-empty, and
                        // blue otherwise.
                        markProperty.marker_color = "blue";
                        if (!string.IsNullOrEmpty(x.Pegawai))
                        {
                            markProperty.marker_color = "red";
                        }
                        markProperty.marker_size = "small";
                        markProperty.marker_symbol = "building";
                        var gJsonFeature = new MonevSpasialFeatureModel()
                        {
                            type = "Feature",
                            geometry = new PointGeometryModel(),
                            properties = markProperty
                        };
                        // The geometry is replaced by the parsed st_asgeojson text, so the
                        // placeholder set above never reaches the output. The feature takes
                        // whatever geometry type the database holds, and none (null) for a
                        // sub-district without coordinates.
                        gJsonFeature.geometry = x.GJson == null ? null : JsonConvert.DeserializeObject<PointGeometryModel>(x.GJson);
                        oData.Map.GJson.features.Add(gJsonFeature);
                    }

                    return string.Empty;
                }
            }
            catch (Exception ex)
            {

                // Any exception returns the formatted message; oData then keeps whatever was
                // accumulated before the failure.
                return commonService.GetErrorMessage(ServiceName + "GetMonevSpasial", ex);
            }
        }

        /// <summary>
        /// Returns the questionnaire answers of the given IdJenisLokpri for the employee's
        /// sub-district in the current year. If answers already exist for that sub-district, year
        /// and type, they are loaded without writing and IsEdit is set. Otherwise a monev entry is
        /// inserted, with one detail per variable and one empty answer per question, and returned
        /// with the new ids.
        /// </summary>
        public string AddMonev(int IdUser, int IdPegawai, int IdJenisLokpri, out AddMoneVModel oJawaban)
        {
            oJawaban = new AddMoneVModel()
            {
                IsEdit = false,
                Jawabans = new List<JawabanVariabelModel>()
            };

            try
            {
                using (IDbConnection connection = commonService.DbConnection())
                {
                    // Opened explicitly because a transaction can only begin on an open
                    // connection; every insert on the new-entry path runs inside it.
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        #region cek pegawai
                        // Finds the employee's sub-district by joining employee-to-sub-district
                        // rows with sub-district rows in memory with LINQ; if the employee is
                        // linked more than once, the first match is used.
                        var pegawai = connection.GetList<TbPegawaiKecamatan>().Join(connection.GetList<TbKecamatan>(),
                            aa => aa.IdKecamatan, bb => bb.IdKecamatan, (aa, bb) => new { aa, bb }).Where(a => a.aa.IdPegawai == IdPegawai)
                            .Select(a => new { a.aa, a.bb }).FirstOrDefault();

                        // Nothing has been written yet, so returning here leaves the uncommitted
                        // transaction with no changes.
                        if (pegawai == null)
                        {
                            return "data pegawai tidak terdaftar";
                        }
                        #endregion

                        // Gathers every stored answer with its question, indicator, variable and
                        // variable type, for this IdJenisLokpri, the current year and the
                        // employee's sub-district. The match is on sub-district, not IdPegawai, so
                        // an entry made by any employee of that sub-district counts. The year
                        // comes from the monev header's CreatedDate.
                        var jawaban = connection.GetList<TbMonev>()
                            .Join(connection.GetList<TbMonevDetil>(), a => a.IdMonev, a1 => a1.IdMonev, (a, a1) => new { a, a1 })
                            .Join(connection.GetList<TbPegawaiKecamatan>(), a => a.a.IdPegawai, b => b.IdPegawai, (a, b) => new { a, b })
                            .Join(connection.GetList<TbJawaban>(), a => a.a.a1.IdMonevDetil, d => d.IdMonevDetil, (a, d) => new { a, d })
                            .Join(connection.GetList<TbPertanyaan>(), a => a.d.IdPertanyaan, d1 => d1.IdPertanyaan, (a, d1) => new { a, d1 })
                            .Join(connection.GetList<TbJenisLokpri>(), a => a.d1.IdJenisLokpri, d2 => d2.IdJenisLokpri, (a, d2) => new { a, d2 })
                            .Join(connection.GetList<TbIndikator>(), a => a.a.d1.IdIndikator, e => e.IdIndikator, (a, e) => new { a, e })
                            .Join(connection.GetList<TbVariabel>(), a => a.e.IdVariabel, f => f.IdVariabel, (a, f) => new { a, f })
                            .Join(connection.GetList<TbJenisVariabel>(), a => a.f.IdJenisVariabel, g => g.IdJenisVariabel, (a, g) => new { a, g })
                            .Where(v => v.a.a.a.a.d1.IdJenisLokpri == IdJenisLokpri &
                                v.a.a.a.a.a.a.a.a.CreatedDate.Year == commonService.GetCurrdate().Year &
                                v.a.a.a.a.a.a.b.IdKecamatan == pegawai.bb.IdKecamatan)
                            .Select(v => new { v.a.a.a.a.a.a.a.a1, v.a.a.a.a.a.d, v.a.a.a.a.d1, v.a.a.a.d2, v.a.a.e, v.a.f, v.g });

                        // Any existing answer switches to the edit path, which builds the nested
                        // output and returns before the commit, having written nothing.
                        if (jawaban != null && jawaban.Count() > 0)
                        {
                            oJawaban.IsEdit = true;
                            // Each variable is taken once by id and name, in ascending id order.
                            // Indicators are taken once each within their variable, and every
                            // answer row of an indicator becomes a question.
                            foreach (var x in jawaban.GroupBy(a => new { a.f.IdVariabel, a.f.Nama }).Select(g => g.First()).ToList().OrderBy(a => a.f.IdVariabel))
                            {
                                var variabel = new JawabanVariabelModel()
                                {
                                    IdVariable = x.f.IdVariabel,
                                    Variabel = x.f.Nama,
                                    IdJenisVariabel = x.g.IdJenisVariabel,
                                    JenisVariabel = x.g.Nama,
                                    Indikators = new List<JawabanIndikatorModel>()
                                };
                                // Set on every variable pass, so IdMonev ends as the monev of the
                                // last variable's first answer row.
                                oJawaban.IdMonev = x.a1.IdMonev;
                                foreach (var y in jawaban.Where(a => a.f.IdVariabel == variabel.IdVariable).GroupBy(a => new { a.e.IdIndikator, a.e.Nama }).Select(g => g.First()).ToList())
                                {
                                    var indikator = new JawabanIndikatorModel()
                                    {
                                        IdIndikator = y.e.IdIndikator,
                                        Indikator = y.e.Nama,
                                        Type = y.e.Type,
                                        Pertanyaans = new List<JawabanPertanyaanModel>()
                                    };
                                    foreach (var z in jawaban.Where(a => a.d1.IdIndikator == indikator.IdIndikator).ToList())
                                    {
                                        var pertanyaan = new JawabanPertanyaanModel()
                                        {
                                            IdJawaban = z.d.IdJawaban,
                                            IdMonevDetil = z.a1.IdMonevDetil,
                                            IdPertanyaan = z.d1.IdPertanyaan,
                                            Pertanyaan = z.d1.Pertanyaan,
                                            Ketersediaan = z.d.Ketersediaan,
                                            BobotKetersediaan = z.d.BobotKetersediaan,
                                            Kecukupan = z.d.Kecukupan,
                                            BobotKecukupan = z.d.BobotKecukupan,
                                            Kondisi = z.d.Kondisi,
                                            BobotKondisi = z.d.BobotKondisi,
                                            Kebutuhan = z.d.Kebutuhan,
                                            Keterisian = z.d.Keterisian,
                                            Jumlah = z.d.Jumlah,
                                            BobotNilai = z.d.BobotNilai,
                                            JumlahBobotNilai = z.d.JumlahBobotNilai,
                                            IdJenisLokpri = z.d2.IdJenisLokpri,
                                            JenisLokpri = z.d2.Nama
                                        };
                                        indikator.Pertanyaans.Add(pertanyaan);
                                    }
                                    variabel.Indikators.Add(indikator);
                                }
                                oJawaban.Jawabans.Add(variabel);
                            }
                            //Jika data monev sudah ada -> kembalikan
                            return string.Empty;
                        }

                        // The new-entry path starts from the template: every variable with its
                        // type, indicators and questions for this IdJenisLokpri. If the type has
                        // no questions, the join is empty and only the header row below is
                        // inserted.
                        var variabelData = connection.GetList<TbVariabel>()
                            .Join(connection.GetList<TbJenisVariabel>(), a => a.IdJenisVariabel, a1 => a1.IdJenisVariabel, (a, a1) => new { a, a1 })
                            .Join(connection.GetList<TbIndikator>(), a => a.a.IdVariabel, b => b.IdVariabel, (a, b) => new { a, b })
                            .Join(connection.GetList<TbPertanyaan>(), a => a.b.IdIndikator, c => c.IdIndikator, (a, c) => new { a, c })
                            .Join(connection.GetList<TbJenisLokpri>(), a => a.c.IdJenisLokpri, d => d.IdJenisLokpri, (a, d) => new { a, d })
                            .Where(a => a.a.c.IdJenisLokpri == IdJenisLokpri)
                            .Select(a => new { a.a.a.a.a, a.a.a.a.a1, a.a.a.b, a.a.c, a.d });
                        TbMonev monev = new TbMonev()
                        {
                            IdPegawai = IdPegawai,
                            CreatedBy = IdUser,
                            CreatedDate = commonService.GetCurrdate()
                        };
                        // The insert returns the new key as a nullable int; its value becomes the
                        // output IdMonev and the parent of each detail.
                        var IdMonev = connection.Insert(monev, transaction);
                        oJawaban.IdMonev = IdMonev.Value;
                        // Inserts one detail per distinct variable in ascending id order, then one
                        // answer per question under it. A template of 2 variables, 3 indicators
                        // and 5 questions yields 1 monev, 2 detail and 5 answer rows.
                        foreach (var variabel in variabelData.GroupBy(a => new { a.a.IdVariabel, a.a.Nama }).Select(g => g.First()).ToList().OrderBy(a => a.a.IdVariabel))
                        {
                            //tambah detil
                            TbMonevDetil monevDetil = new TbMonevDetil()
                            {
                                IdMonev = IdMonev.Value,
                                IdVariabel = variabel.a.IdVariabel,
                                CreatedBy = IdUser,
                                CreatedDate = commonService.GetCurrdate()
                            };
                            var IdMonevDetil = connection.Insert(monevDetil, transaction).Value;

                            var outModelVariable = new JawabanVariabelModel()
                            {
                                IdVariable = variabel.a.IdVariabel,
                                Variabel = variabel.a.Nama,
                                IdJenisVariabel = variabel.a1.IdJenisVariabel,
                                JenisVariabel = variabel.a1.Nama,
                                Indikators = new List<JawabanIndikatorModel>()
                            };
                            foreach (var indikator in variabelData.Where(x => x.a.IdVariabel == variabel.a.IdVariabel).GroupBy(a => new { a.b.IdIndikator, a.b.Nama }).Select(g => g.First()).ToList())
                            {
                                var outModelIndikator = new JawabanIndikatorModel()
                                {
                                    IdIndikator = indikator.b.IdIndikator,
                                    Indikator = indikator.b.Nama,
                                    Type = indikator.b.Type,
                                    Pertanyaans = new List<JawabanPertanyaanModel>()
                                };

                                foreach (var pertanyaan in variabelData.Where(x => x.c.IdIndikator == indikator.b.IdIndikator))
                                {
                                    //insert jawaban
                                    TbJawaban jawab = new TbJawaban()
                                    {
                                        IdMonevDetil = IdMonevDetil,
                                        IdPertanyaan = pertanyaan.c.IdPertanyaan
                                    };
                                    // Only the detail and question ids are set; the score fields
                                    // stay unset until AddJawaban updates the row, and the
                                    // returned key is the IdJawaban the caller sends back.
                                    var IdJawaban = connection.Insert(jawab, transaction);
                                    var outModelPertanyaan = new JawabanPertanyaanModel()
                                    {
                                        IdJawaban = IdJawaban.Value,
                                        IdMonevDetil = IdMonevDetil,
                                        IdPertanyaan = pertanyaan.c.IdPertanyaan,
                                        Pertanyaan = pertanyaan.c.Pertanyaan,
                                        IdJenisLokpri = pertanyaan.d.IdJenisLokpri,
                                        JenisLokpri = pertanyaan.d.Nama
                                    };
                                    outModelIndikator.Pertanyaans.Add(outModelPertanyaan);
                                }
                                outModelVariable.Indikators.Add(outModelIndikator);
                            }
                            oJawaban.Jawabans.Add(outModelVariable);
                        }
                        // Commits only after every insert succeeded. An exception before this
                        // point leaves the transaction uncommitted when it is disposed, so none of
                        // the inserted rows remain.
                        transaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddMonev", ex);
            }
        }

        /// <summary>
        /// Saves a batch of answers in one transaction. Each answer row is loaded by IdJawaban, the
        /// fields for its Type are copied in, and the row is written back. Each touched detail, and
        /// the monev header of the first item, then get the user and current date as updater.
        /// Returns an empty string, "Type salah" for an unknown type, or the formatted error.
        /// </summary>
        public string AddJawaban(int IdUser, List<EditJawabanModel> Data)
        {
            try
            {
                using (IDbConnection connection = commonService.DbConnection())
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The header comes from the first item alone, so all items are expected to
                        // belong to that monev; an empty list throws here and ends in the catch
                        // below.
                        var parMonev = connection.Get<TbMonev>(Data[0].IdMonev);
                        int idMonevDetil = 0;
                        // Items are processed in detail order so that each detail is stamped once,
                        // when the walk reaches it.
                        foreach (var x in Data.OrderBy(x => x.IdMonevDetil))
                        {
                            var j = connection.Get<TbJawaban>(x.IdJawaban);
                            // Type selects which fields are copied; fields outside the chosen set
                            // keep their stored values.
                            switch (x.Type)
                            {
                                case 1:
                                    j.Ketersediaan = x.Ketersediaan;
                                    j.BobotKetersediaan = x.BobotKetersediaan;
                                    j.Kecukupan = x.Kecukupan;
                                    j.BobotKecukupan = x.BobotKecukupan;
                                    j.Kondisi = x.Kondisi;
                                    j.BobotKondisi = x.BobotKondisi;
                                    break;
                                case 2:
                                    j.Kebutuhan = x.Kebutuhan;
                                    j.Keterisian = x.Keterisian;
                                    break;
                                case 3:
                                    j.Jumlah = x.Jumlah;
                                    j.BobotNilai = x.BobotDefault;
                                    // The product uses the weight cast to int, with a missing
                                    // weight counted as 0. So Jumlah 4 with a weight of 2.5 gives
                                    // 8, not 10.
                                    j.JumlahBobotNilai = j.Jumlah * (int)(j.BobotNilai ?? 0);
                                    break;
                                case 4:
                                    j.Ketersediaan = x.Ketersediaan;
                                    // Cast to int before storing, which drops any fractional part.
                                    j.BobotKetersediaan = (int)x.BobotKetersediaan;
                                    break;

                                default:
                                    // Returning inside the loop skips the commit, so the updates
                                    // already made for earlier items in this call are discarded
                                    // with the transaction.
                                    return "Type salah";
                            }
                            connection.Update(j, transaction);
                            // With detail ids 7, 7, 9, detail 7 is stamped on the first item and
                            // detail 9 on the third. A detail id of 0 is never loaded or stamped.
                            if (x.IdMonevDetil != 0 && idMonevDetil != x.IdMonevDetil)
                            {
                                var md = connection.Get<TbMonevDetil>(x.IdMonevDetil);
                                md.UpdatedBy = IdUser;
                                md.UpdatedDate = commonService.GetCurrdate();
                                connection.Update(md, transaction);
                            }
                            idMonevDetil = x.IdMonevDetil;
                        }
                        // The header is stamped last, after all answers and details, inside the
                        // same transaction.
                        parMonev.UpdatedBy = IdUser;
                        parMonev.UpdatedDate = commonService.GetCurrdate();
                        connection.Update(parMonev, transaction);

                        transaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception returns the formatted message, and the transaction is disposed
                // without being committed.
                return commonService.GetErrorMessage(ServiceName + "AddJawaban", ex);
            }
        }
    }
}
