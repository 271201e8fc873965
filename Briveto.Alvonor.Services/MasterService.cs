/*
 * Provides create, read, update and delete operations over reference tables with Dapper, copying
 * entity rows into model objects: Provinsi, Kabupaten, Kecamatan with its profile, Jabatan,
 * Pegawai assignments, three Bobot tables, JenisLokpri, Variabel, Indikator, Pertanyaan and
 * JenisVariabel. Each method that touches the database gets a fresh connection from commonService
 * and disposes it before it returns, so calls share no state beyond the two injected services and
 * the ServiceName prefix. Readers report failure through an out message and a null result. Writers
 * return an empty string on success or a message, and make their changes in a transaction
 * committed as the last step. The Pegawai writes also pass the open connection to userAppService,
 * so the user record is written before the assignment row.
 */
using Dapper;
using Briveto.Alvonor.Entities.Mnv;
using Briveto.Alvonor.Entities.Org;
using Briveto.Alvonor.Entities.Public;
using Briveto.Alvonor.Entities.Wil;
using Briveto.Alvonor.Models.Master;
using Briveto.Alvonor.Models.UserApp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Briveto.Alvonor.Services
{
    public class MasterService : IMasterService
    {
        /// <summary>
        /// Supplies connections, the current date and error-message formatting. Every data method
        /// asks it for a new connection instead of holding one, so the service keeps no open
        /// connection between calls.
        /// </summary>
        private readonly ICommonService commonService;
        /// <summary>
        /// Used only by the Pegawai add and edit paths. Both hand it the connection they have
        /// already opened, so the user write happens on the same connection, before the
        /// TbPegawaiKecamatan row is touched.
        /// </summary>
        private readonly IUserAppService userAppService;
        /// <summary>
        /// Joined with the method name to form the context passed to GetErrorMessage. For example,
        /// "MasterService." + "AddProvinsi" gives "MasterService.AddProvinsi".
        /// </summary>
        private readonly string ServiceName = "MasterService.";

        /// <summary>
        /// Stores both injected services as given, without checks; every method below reaches the
        /// database only through them.
        /// </summary>
        public MasterService(ICommonService CommonService, IUserAppService UserAppService)
        {
            commonService = CommonService;
            userAppService = UserAppService;
        }


        #region Provinsi

        /// <summary>
        /// Reads every TbProvinsi row and copies IdProvinsi, Kode and Nama into new ProvinsiModel
        /// objects. An empty table counts as a failure: the method returns null with oMessage set,
        /// not an empty list, so callers must test for null before enumerating. On success oMessage
        /// stays empty.
        /// </summary>
        public List<ProvinsiModel> GetProvinsis(out string oMessage)
        {
            oMessage = string.Empty;
            List<ProvinsiModel> data = new List<ProvinsiModel>();

            try
            {
                // Read paths make no Open call, because Dapper opens a closed connection itself
                // for the query and closes it again. The using block still disposes the connection
                // on every exit, including the early return.
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = con.GetList<TbProvinsi>();
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    // Rows are copied in the order GetList yields them; no sorting happens here,
                    // so the list order is whatever the query returns.
                    foreach (var item in items)
                    {
                        ProvinsiModel model = new ProvinsiModel();
                        model.IdProvinsi = item.IdProvinsi;
                        model.Kode = item.Kode;
                        model.Nama = item.Nama;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                // Any exception, for instance a failed connection, ends here. The result is null
                // exactly as in the empty case, so a caller can tell the two apart only by the
                // text in oMessage.
                oMessage = commonService.GetErrorMessage(ServiceName + "GetProvinsis", ex);
                return null;
            }
        }

        /// <summary>
        /// Looks up one TbProvinsi by primary key with Get. The ProvinsiModel created up front is
        /// discarded on the not-found and catch paths, so a non-null return always carries the
        /// three copied fields.
        /// </summary>
        public ProvinsiModel GetProvinsi(int IdProvinsi, out string oMessage)
        {
            oMessage = string.Empty;
            ProvinsiModel data = new ProvinsiModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbProvinsi>(IdProvinsi);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.IdProvinsi = item.IdProvinsi;
                    data.Kode = item.Kode;
                    data.Nama = item.Nama;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetProvinsi", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string on success and a message otherwise. Validation runs before any
        /// connection is made and checks Kode first, so when both are empty only the Kode message
        /// comes back. IsNullOrEmpty does not reject whitespace, so a Kode of a single space passes
        /// and is stored.
        /// </summary>
        public string AddProvinsi(string Kode, string Nama)
        {
            try
            {
                if (string.IsNullOrEmpty(Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    // The explicit Open is needed because BeginTransaction is a plain ADO.NET call
                    // that requires an open connection; Dapper's automatic opening applies only to
                    // the commands it runs itself.
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        // Only Kode and Nama are set. IdProvinsi keeps its default value, and the
                        // value Insert returns is not used here.
                        TbProvinsi model = new TbProvinsi()
                        {
                            Kode = Kode,
                            Nama = Nama
                        };
                        con.Insert<TbProvinsi>(model);

                        // Commit is the last step. If Insert throws, control goes to the catch
                        // with the transaction uncommitted, and disposing an uncommitted ADO.NET
                        // transaction rolls it back.
                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddProvinsi", ex);
            }
        }

        /// <summary>
        /// Updates Kode and Nama of the row whose key is Data.IdProvinsi, after the same two checks
        /// as AddProvinsi. The stored entity is loaded and only those two properties are
        /// overwritten before Update, so other columns are written back with the values just read
        /// rather than with defaults from the model.
        /// </summary>
        public string EditProvinsi(ProvinsiModel Data)
        {
            try
            {
                // A null Data throws here, inside the try, and the exception comes back as a
                // message from GetErrorMessage.
                if (string.IsNullOrEmpty(Data.Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbProvinsi>(Data.IdProvinsi);
                        if (model == null)
                        {
                            // This return leaves both using blocks without Commit, so the
                            // transaction is disposed uncommitted and nothing is written; the
                            // caller sees the not-found message.
                            return "data tidak ada";
                        }

                        model.Kode = Data.Kode;
                        model.Nama = Data.Nama;
                        con.Update<TbProvinsi>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditProvinsi", ex);
            }
        }

        /// <summary>
        /// Loads the row before deleting it, so an unknown key is reported as a message instead of
        /// passing as a silent no-op. Whether dependent TbKabupaten rows block the delete is up to
        /// the database; any exception it raises becomes the returned message.
        /// </summary>
        public string DeleteProvinsi(int IdProvinsi)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbProvinsi>(IdProvinsi);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbProvinsi>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteProvinsi", ex);
            }
        }

        #endregion

        #region Kabupaten

        /// <summary>
        /// Returns the TbKabupaten rows that belong to one IdProvinsi. GetList fetches the whole
        /// table and Where filters it in memory, so the work grows with the table, not with the
        /// province. A province without rows and an IdProvinsi that does not exist both give null
        /// and the not-found message.
        /// </summary>
        public List<KabupatenModel> GetKabupatens(int IdProvinsi, out string oMessage)
        {
            oMessage = string.Empty;
            List<KabupatenModel> data = new List<KabupatenModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = con.GetList<TbKabupaten>().Where(a => a.IdProvinsi == IdProvinsi);
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    // items is a deferred Where over the loaded rows: Count() above and this
                    // foreach each run the filter, so the predicate is evaluated twice per row.
                    foreach (var item in items)
                    {
                        KabupatenModel model = new KabupatenModel();
                        model.IdKabupaten = item.IdKabupaten;
                        model.IdProvinsi = item.IdProvinsi;
                        model.Kode = item.Kode;
                        model.Nama = item.Nama;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetKabupatens", ex);
                return null;
            }
        }

        /// <summary>
        /// Single lookup by IdKabupaten. The parent IdProvinsi is copied along with Kode and Nama;
        /// the province row itself is not read.
        /// </summary>
        public KabupatenModel GetKabupaten(int IdKabupaten, out string oMessage)
        {
            oMessage = string.Empty;
            KabupatenModel data = new KabupatenModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbKabupaten>(IdKabupaten);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.IdProvinsi = item.IdProvinsi;
                    data.IdKabupaten = item.IdKabupaten;
                    data.Kode = item.Kode;
                    data.Nama = item.Nama;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetKabupaten", ex);
                return null;
            }
        }

        /// <summary>
        /// Only Kode and Nama are validated. IdProvinsi is stored as given, so a zero or negative
        /// value reaches the insert, and any rejection comes back from the database as an exception
        /// message.
        /// </summary>
        public string AddKabupaten(int IdProvinsi, string Kode, string Nama)
        {
            try
            {
                if (string.IsNullOrEmpty(Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbKabupaten model = new TbKabupaten()
                        {
                            IdProvinsi = IdProvinsi,
                            Kode = Kode,
                            Nama = Nama
                        };
                        // The key returned by Insert is not kept; the method reports only success
                        // or a message.
                        con.Insert<TbKabupaten>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddKabupaten", ex);
            }
        }

        /// <summary>
        /// Besides Kode and Nama, this overwrites IdProvinsi with whatever Data.IdProvinsi holds,
        /// so an edit can move a Kabupaten to another province. The caller must fill that field
        /// even when the province is unchanged.
        /// </summary>
        public string EditKabupaten(KabupatenModel Data)
        {
            try
            {
                if (string.IsNullOrEmpty(Data.Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbKabupaten>(Data.IdKabupaten);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.IdProvinsi = Data.IdProvinsi;
                        model.Kode = Data.Kode;
                        model.Nama = Data.Nama;
                        con.Update<TbKabupaten>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditKabupaten", ex);
            }
        }

        /// <summary>
        /// Same load-then-delete shape as DeleteProvinsi. TbKecamatan rows that reference this
        /// Kabupaten are not read or changed by this method.
        /// </summary>
        public string DeleteKabupaten(int IdKabupaten)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbKabupaten>(IdKabupaten);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbKabupaten>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteKabupaten", ex);
            }
        }

        #endregion

        #region Kecamatan

        /// <summary>
        /// Builds the SQL for every Kecamatan in one Kabupaten, together with its profile columns.
        /// Because the join to org.tb_kecamatan_profil is an inner join, a Kecamatan with no
        /// profile row is left out. The id columns are aliased to IdKecamatan and IdKabupaten;
        /// kode, nama, alamat, longitude and latitude rely on Dapper matching column names to
        /// properties without regard to case.
        /// </summary>
        private string QueryKecamatanByIdKabupaten()
        {
            string sql = string.Empty;
            // The leading space in each fragment keeps the clauses apart once they are joined. For
            // example, "...latitude" + " from" yields "...latitude from" rather than
            // "...latitudefrom".
            sql += "" +
            " select a.id_kecamatan as IdKecamatan,a.id_kabupaten as IdKabupaten,a.kode,a.nama, b.alamat,b.longitude,b.latitude" +
            " from wil.tb_kecamatan a" +
            " inner join org.tb_kecamatan_profil b on a.id_kecamatan = b.id_kecamatan" +
            " where a.id_kabupaten = @IdKabupaten";

            return sql;
        }

        /// <summary>
        /// Runs the joined query for one Kabupaten and maps the rows straight to
        /// KecamatanEditModel, then copies them field by field into new instances. No matching rows
        /// gives null and the not-found message, as with the other lists.
        /// </summary>
        public List<KecamatanEditModel> GetKecamatans(int IdKabupaten, out string oMessage)
        {
            oMessage = string.Empty;
            List<KecamatanEditModel> data = new List<KecamatanEditModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    #region get data
                    var sql = QueryKecamatanByIdKabupaten();
                    // new { IdKabupaten } creates a property named IdKabupaten, which Dapper binds
                    // to @IdKabupaten in the SQL. Renaming the method parameter would rename the
                    // property and break that binding.
                    var items = con.Query<KecamatanEditModel>(sql, new { IdKabupaten });
                    #endregion

                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    // Dapper's Query buffers its results by default, so Count() above and this
                    // loop walk an in-memory list instead of running the SQL twice.
                    foreach (var item in items)
                    {
                        KecamatanEditModel model = new KecamatanEditModel();
                        model.IdKecamatan = item.IdKecamatan;
                        model.IdKabupaten = item.IdKabupaten;
                        model.Kode = item.Kode;
                        model.Nama = item.Nama;
                        model.Alamat = item.Alamat;
                        model.Longitude = item.Longitude;
                        model.Latitude = item.Latitude;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetKecamatans", ex);
                return null;
            }
        }

        /// <summary>
        /// Same select and join as QueryKecamatanByIdKabupaten, filtered on the Kecamatan key
        /// instead. A Kecamatan without a profile row therefore reads as missing here too. Column
        /// changes need to be made in both builders to keep the list and single results alike.
        /// </summary>
        private string QueryKecamatanByIdKecamatan()
        {
            string sql = string.Empty;
            sql += "" +
            " select a.id_kecamatan as IdKecamatan,a.id_kabupaten as IdKabupaten,a.kode,a.nama, b.alamat,b.longitude,b.latitude" +
            " from wil.tb_kecamatan a" +
            " inner join org.tb_kecamatan_profil b on a.id_kecamatan = b.id_kecamatan" +
            " where a.id_kecamatan = @IdKecamatan";

            return sql;
        }

        /// <summary>
        /// Reads one Kecamatan through the joined SQL instead of Get, because KecamatanEditModel
        /// also carries Alamat, Longitude and Latitude, which live in the profile table.
        /// </summary>
        public KecamatanEditModel GetKecamatan(int IdKecamatan, out string oMessage)
        {
            oMessage = string.Empty;
            KecamatanEditModel data = new KecamatanEditModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    #region get data
                    var sql = QueryKecamatanByIdKecamatan();
                    // FirstOrDefault yields null when the key is unknown and also when the
                    // Kecamatan has no profile row; both cases produce the same not-found message
                    // below.
                    var item = con.Query<KecamatanEditModel>(sql, new { IdKecamatan }).FirstOrDefault();

                    #endregion

                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.IdKecamatan = item.IdKecamatan;
                    data.IdKabupaten = item.IdKabupaten;
                    data.Kode = item.Kode;
                    data.Nama = item.Nama;
                    data.Alamat = item.Alamat;
                    data.Longitude = item.Longitude;
                    data.Latitude = item.Latitude;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetKecamatan", ex);
                return null;
            }
        }

        /// <summary>
        /// Creates a Kecamatan and its profile row inside one transaction. Only Kode and Nama are
        /// checked, and IdKabupaten is stored as given. Alamat may be null or empty and both
        /// coordinates may be null; they are written as received.
        /// </summary>
        public string AddKecamatan(int IdKabupaten, string Kode, string Nama, string Alamat, double? Longitude, double? Latitude)
        {
            try
            {
                if (string.IsNullOrEmpty(Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbKecamatan model = new TbKecamatan
                        {
                            IdKabupaten = IdKabupaten,
                            Kode = Kode,
                            Nama = Nama
                        };
                        // The value Insert returns is taken as the new Kecamatan's key and reused
                        // as the profile's IdKecamatan, which ties the two rows one to one. If it
                        // is null, .Value throws InvalidOperationException, so the profile insert
                        // never runs and Commit is not reached.
                        int? IdKecamatan = con.Insert<TbKecamatan>(model);

                        TbKecamatanProfil model2 = new TbKecamatanProfil
                        {
                            Alamat = Alamat,
                            IdKecamatan = IdKecamatan.Value,
                            Latitude = Latitude,
                            Longitude = Longitude
                        };
                        // The profile row has to be inserted second, because it needs the key
                        // produced by the first insert.
                        con.Insert<TbKecamatanProfil>(model2);

                        // Commit is reached only after both inserts succeed. An exception in
                        // either one sends control to the catch with the transaction uncommitted.
                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddKecamatan", ex);
            }
        }

        /// <summary>
        /// Selects the three profile columns for one Kecamatan, with aliases that match
        /// TbKecamatanProfil's property names. EditKecamatan uses it to load the profile row before
        /// overwriting it.
        /// </summary>
        private string QueryKecamatanProfilByIdKecamatan()
        {
            string sql = string.Empty;
            sql += "" +
            " select alamat as Alamat, longitude as Longitude, latitude as Latitude" +
            " from" +
            " org.tb_kecamatan_profil where id_kecamatan = @IdKecamatan";
            return sql;
        }

        /// <summary>
        /// Updates the Kecamatan row and then its profile row, in the same transaction.
        /// IdKabupaten, Kode and Nama are overwritten on the loaded entity, so an edit can move the
        /// Kecamatan to another Kabupaten. The profile then takes Alamat, Longitude and Latitude
        /// straight from Data, so a null coordinate in Data clears the stored one.
        /// </summary>
        public string EditKecamatan(KecamatanEditModel Data)
        {
            try
            {
                if (string.IsNullOrEmpty(Data.Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        // A missing Kecamatan returns before either Update runs, so the profile is
                        // left as it was.
                        var model = con.Get<TbKecamatan>(Data.IdKecamatan);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.IdKabupaten = Data.IdKabupaten;
                        model.Kode = Data.Kode;
                        model.Nama = Data.Nama;

                        con.Update<TbKecamatan>(model);



                        // The profile is fetched through raw SQL by district id instead of through
                        // Get, and the change is then written back with Update on the same entity
                        // type. The select has no key column, so the key is set from the district.
                        var sql = QueryKecamatanProfilByIdKecamatan();
                        var model2 = con.Query<TbKecamatanProfil>(sql, new { Data.IdKecamatan }).FirstOrDefault();
                        model2.IdKecamatan = model.IdKecamatan;
                        model2.Alamat = Data.Alamat;
                        model2.Longitude = Data.Longitude;
                        model2.Latitude = Data.Latitude;
                        // This second Update runs after the Kecamatan Update has already been
                        // issued. A failure here therefore leaves both writes inside the
                        // uncommitted transaction, which is disposed without Commit.
                        con.Update<TbKecamatanProfil>(model2);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditKecamatan", ex);
            }
        }

        /// <summary>
        /// Deletes only the TbKecamatan row; the matching TbKecamatanProfil row is not removed
        /// here. Whether the delete succeeds while a profile exists depends on the database, and an
        /// exception it raises becomes the returned message.
        /// </summary>
        public string DeleteKecamatan(int IdKecamatan)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbKecamatan>(IdKecamatan);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbKecamatan>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteKecamatan", ex);
            }
        }

        #endregion

        #region Jabatan

        /// <summary>
        /// Reads all TbJabatan rows and maps IdJabatan, Kode and Nama. An empty table returns null
        /// with a message, as in GetProvinsis.
        /// </summary>
        public List<JabatanModel> GetJabatans(out string oMessage)
        {
            oMessage = string.Empty;
            List<JabatanModel> data = new List<JabatanModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = con.GetList<TbJabatan>();
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        JabatanModel model = new JabatanModel();
                        model.IdJabatan = item.IdJabatan;
                        model.Kode = item.Kode;
                        model.Nama = item.Nama;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetJabatans", ex);
                return null;
            }
        }

        /// <summary>
        /// Key lookup on TbJabatan; the shape of the result mirrors GetProvinsi.
        /// </summary>
        public JabatanModel GetJabatan(int IdJabatan, out string oMessage)
        {
            oMessage = string.Empty;
            JabatanModel data = new JabatanModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbJabatan>(IdJabatan);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.IdJabatan = item.IdJabatan;
                    data.Kode = item.Kode;
                    data.Nama = item.Nama;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetJabatan", ex);
                return null;
            }
        }

        /// <summary>
        /// Inserts a TbJabatan after the Kode and Nama emptiness checks. Kode is not checked for
        /// uniqueness here, so a repeated Kode is stored unless the database refuses it.
        /// </summary>
        public string AddJabatan(string Kode, string Nama)
        {
            try
            {
                if (string.IsNullOrEmpty(Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbJabatan model = new TbJabatan()
                        {
                            Kode = Kode,
                            Nama = Nama
                        };
                        con.Insert<TbJabatan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddJabatan", ex);
            }
        }

        /// <summary>
        /// Loads the TbJabatan by Data.IdJabatan and overwrites Kode and Nama. An unknown key
        /// returns the not-found message and nothing is written.
        /// </summary>
        public string EditJabatan(JabatanModel Data)
        {
            try
            {
                if (string.IsNullOrEmpty(Data.Kode))
                {
                    return "kode tidak boleh kosong";
                }
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbJabatan>(Data.IdJabatan);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.Kode = Data.Kode;
                        model.Nama = Data.Nama;
                        con.Update<TbJabatan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditJabatan", ex);
            }
        }

        /// <summary>
        /// TbPegawaiKecamatan rows refer to TbJabatan through IdJabatan, as the join in GetPegawais
        /// shows. This method deletes without looking at them, so any conflict surfaces as a
        /// database exception turned into a message.
        /// </summary>
        public string DeleteJabatan(int IdJabatan)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbJabatan>(IdJabatan);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbJabatan>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteJabatan", ex);
            }
        }

        #endregion

        #region Pegawai

        /// <summary>
        /// Shared query behind the three public Pegawai list methods. Both filters are optional: a
        /// null argument falls back through ?? to the row's own value and so matches every row.
        /// (null, null) returns everyone, (5, null) keeps only Kecamatan 5, and two values require
        /// both to match. All seven tables are read whole with GetList and joined in memory,
        /// whatever the filter.
        /// </summary>
        private List<PegawaiListModel> GetPegawais(int? IdKecamatan, int? IdJabatan, out string oMessage)
        {
            oMessage = string.Empty;
            List<PegawaiListModel> data = new List<PegawaiListModel>();

            try
            {
                // Every join is an inner join, so a pegawai is dropped when its user, Jabatan,
                // profile, Kecamatan, Kabupaten or Provinsi row is missing. A pegawai that matches
                // two rows in one join appears twice.
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = (from a in con.GetList<TbPegawaiKecamatan>()
                                 join b in con.GetList<TbUser>() on a.IdPegawai equals b.IdUser
                                 join c in con.GetList<TbJabatan>() on a.IdJabatan equals c.IdJabatan
                                 join d in con.GetList<TbKecamatanProfil>() on a.IdKecamatan equals d.IdKecamatan
                                 join e in con.GetList<TbKecamatan>() on a.IdKecamatan equals e.IdKecamatan
                                 join f in con.GetList<TbKabupaten>() on e.IdKabupaten equals f.IdKabupaten
                                 join g in con.GetList<TbProvinsi>() on f.IdProvinsi equals g.IdProvinsi
                                 where a.IdKecamatan == (IdKecamatan ?? a.IdKecamatan)
                                  && a.IdJabatan == (IdJabatan ?? a.IdJabatan)
                                 select new
                                 {
                                     // The whole TbPegawaiKecamatan row is kept as a, so IdPegawai
                                     // and IdJabatan can be read from it later; from the other
                                     // tables only the named columns are carried.
                                     a,
                                     b.FirstName,
                                     b.MiddleName,
                                     b.LastName,
                                     Jabatan = c.Nama,
                                     Kecamatan = e.Nama,
                                     Kabupaten = f.Nama,
                                     Provinsi = g.Nama,
                                     b.Email,
                                     d.Alamat,
                                     b.MobileNumber
                                 }).ToList();
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    // ToList above runs the joins once, so Count() and this loop read the same
                    // materialised list.
                    foreach (var item in items)
                    {
                        PegawaiListModel model = new PegawaiListModel();
                        model.IdPegawai = item.a.IdPegawai;
                        // FullName starts from FirstName, and the other parts are appended after a
                        // single space. For example, "Ani", "  ", "Putri" gives "Ani Putri". With
                        // a null FirstName, appending " Putri" produces " Putri", because
                        // concatenation treats null as empty.
                        model.FullName = item.FirstName;
                        // Trim is called before the emptiness check, so a middle name made only of
                        // spaces is treated as absent, and a missing one is skipped.
                        if (!string.IsNullOrEmpty(item.MiddleName?.Trim()))
                        {
                            model.FullName += " " + item.MiddleName;
                        }
                        if (!string.IsNullOrEmpty(item.LastName?.Trim()))
                        {
                            model.FullName += " " + item.LastName;
                        }
                        model.IdJabatan = item.a.IdJabatan;
                        model.Jabatan = item.Jabatan;
                        model.Email = item.Email;
                        model.MobileNumber = item.MobileNumber;
                        // The office address shown is the Kecamatan profile's Alamat, not the
                        // user's own Address.
                        model.AlamatKantor = item.Alamat;
                        model.Kecamatan = item.Kecamatan;
                        model.Kabupaten = item.Kabupaten;
                        model.Provinsi = item.Provinsi;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetPegawais", ex);
                return null;
            }
        }

        /// <summary>
        /// No filter: both arguments are null, so every joined row is returned.
        /// </summary>
        public List<PegawaiListModel> GetPegawaiKecamatans(out string oMessage)
        {
            return GetPegawais(null, null, out oMessage);
        }

        /// <summary>
        /// Filters by Kecamatan; the Jabatan filter stays open.
        /// </summary>
        public List<PegawaiListModel> GetPegawaiKecamatansByKecamatan(int IdKecamatan, out string oMessage)
        {
            return GetPegawais(IdKecamatan, null, out oMessage);
        }

        /// <summary>
        /// Filters by Jabatan; the Kecamatan filter stays open.
        /// </summary>
        public List<PegawaiListModel> GetPegawaiKecamatansByJabatan(int IdJabatan, out string oMessage)
        {
            return GetPegawais(null, IdJabatan, out oMessage);
        }

        /// <summary>
        /// Builds a PegawaiJabatanModel for one pegawai from its TbPegawaiKecamatan row, the TbUser
        /// joined on IdPegawai = IdUser, and the Kecamatan profile that supplies the office
        /// address. The three tables are loaded whole and joined in memory. A pegawai missing
        /// either joined row is reported as not found, and if the pegawai matches more than once,
        /// FirstOrDefault keeps the first.
        /// </summary>
        public PegawaiJabatanModel GetPegawaiKecamatan(int IdPegawai, out string oMessage)
        {
            oMessage = string.Empty;
            PegawaiJabatanModel data = new PegawaiJabatanModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = (from a in con.GetList<TbPegawaiKecamatan>()
                                join b in con.GetList<TbUser>() on a.IdPegawai equals b.IdUser
                                join c in con.GetList<TbKecamatanProfil>() on a.IdKecamatan equals c.IdKecamatan
                                where a.IdPegawai == IdPegawai
                                 select new
                                 {
                                     a,
                                     b,
                                     c
                                 }).FirstOrDefault();
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    
                    data.IdUser = item.b.IdUser;
                    data.Username = item.b.Username;
                    // Password is set to an empty string instead of being copied from the user
                    // row, so the stored value is not put into the result.
                    data.Password = "";
                    data.Email = item.b.Email;
                    data.FirstName = item.b.FirstName;
                    data.MiddleName = item.b.MiddleName;
                    data.LastName = item.b.LastName;
                    data.Address = item.b.Address;
                    data.PhoneNumber = item.b.PhoneNumber;
                    data.MobileNumber = item.b.MobileNumber;
                    data.FileImage = item.b.FileImage;
                    data.IdJabatan = item.a.IdJabatan;
                    data.IdKecamatan = item.a.IdKecamatan;
                    data.OfficeAddress = item.c.Alamat;
                    // Unlike GetPegawais, these checks do not trim. A MiddleName of " " is
                    // appended, so "Ani", " ", "Putri" becomes "Ani   Putri" with three spaces,
                    // where the list view shows "Ani Putri".
                    string fullName = item.b.FirstName;
                    if (!string.IsNullOrEmpty(item.b.MiddleName))
                    {
                        fullName = fullName + " " + item.b.MiddleName;
                    }
                    if (!string.IsNullOrEmpty(item.b.LastName))
                    {
                        fullName = fullName + " " + item.b.LastName;
                    }
                    data.FullName = fullName;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetPegawaiKecamatan", ex);
                return null;
            }
        }

        /// <summary>
        /// Creates a user through userAppService, then the TbPegawaiKecamatan row that links that
        /// user to a Jabatan and a Kecamatan. Both ids must be positive; they are checked before
        /// any connection opens, Jabatan first. IdUser and DataUser go to AddUser, and the new
        /// user's id comes back through the out parameter.
        /// </summary>
        public string AddPegawaiKecamatan(int IdUser, UserAddModel DataUser, int IdJabatan, int IdKecamatan)
        {
            try
            {
                if (IdJabatan <= 0)
                {
                    return "jabatan harus dipilih";
                }
                if (IdKecamatan <= 0)
                {
                    return "kecamatan harus dipilih";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        // AddUser receives the open connection, so its writes run on the same
                        // connection as this transaction. A non-empty message from it stops the
                        // operation before the pegawai row is built.
                        var msg = userAppService.AddUser(con, IdUser, DataUser, out int IdPegawai);
                        if (!string.IsNullOrEmpty(msg))
                        {
                            // Returning here skips Commit, so the transaction is disposed
                            // uncommitted and rolled back before the message reaches the caller.
                            return msg;
                        }

                        // IdPegawai is the id produced by AddUser, which is what lets GetPegawais
                        // and GetPegawaiKecamatan join TbPegawaiKecamatan.IdPegawai to
                        // TbUser.IdUser.
                        TbPegawaiKecamatan model = new TbPegawaiKecamatan()
                        {
                            IdJabatan = IdJabatan,
                            IdKecamatan = IdKecamatan,
                            IdPegawai = IdPegawai
                        };
                        con.Insert<TbPegawaiKecamatan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddPegawaiKecamatan", ex);
            }
        }

        /// <summary>
        /// Edits the user through userAppService, then changes the Jabatan and Kecamatan on the
        /// pegawai row. The IdUser argument goes only to EditUser; the TbPegawaiKecamatan row is
        /// looked up by DataUser.IdUser. Both ids are checked for positivity before the connection
        /// opens.
        /// </summary>
        public string EditPegawaiKecamatan(int IdUser, UserModel DataUser, int IdJabatan, int IdKecamatan)
        {
            try
            {
                if (IdJabatan <= 0)
                {
                    return "jabatan harus dipilih";
                }
                if (IdKecamatan <= 0)
                {
                    return "kecamatan harus dipilih";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var msg = userAppService.EditUser(con, IdUser, DataUser);
                        if (!string.IsNullOrEmpty(msg))
                        {
                            return msg;
                        }

                        // If no pegawai row exists for that key, the not-found message is returned
                        // after EditUser has already run. Commit is skipped, so the transaction is
                        // rolled back when it is disposed.
                        var model = con.Get<TbPegawaiKecamatan>(DataUser.IdUser);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.IdJabatan = IdJabatan;
                        model.IdKecamatan = IdKecamatan;
                        // Only IdJabatan and IdKecamatan change; IdPegawai keeps its stored value.
                        con.Update<TbPegawaiKecamatan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditPegawaiKecamatan", ex);
            }
        }

        #endregion


        #region Bobot

        /// <summary>
        /// Lists TbBobotKecukupan rows as BobotModel, mapping the table's own key IdBobotKecukupan
        /// to the shared Id property; the three Bobot tables all use this one model type. Status is
        /// neither copied nor used as a filter, so rows of any status are listed.
        /// </summary>
        public List<BobotModel> GetBobotKecukupans(out string oMessage)
        {
            oMessage = string.Empty;
            List<BobotModel> data = new List<BobotModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = con.GetList<TbBobotKecukupan>();
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        BobotModel model = new BobotModel();
                        model.Id = item.IdBobotKecukupan;
                        model.Nama = item.Nama;
                        model.Bobot = item.Bobot;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetBobotKecukupans", ex);
                return null;
            }
        }

        /// <summary>
        /// Key lookup in which Id is an IdBobotKecukupan value.
        /// </summary>
        public BobotModel GetBobotKecukupan(int Id, out string oMessage)
        {
            oMessage = string.Empty;
            BobotModel data = new BobotModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbBobotKecukupan>(Id);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.Id = item.IdBobotKecukupan;
                    data.Nama = item.Nama;
                    data.Bobot = item.Bobot;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetBobotKecukupan", ex);
                return null;
            }
        }

        /// <summary>
        /// Inserts a weight with Status 1, CreatedBy set to IdUser and CreatedDate taken from
        /// commonService.GetCurrdate(). Bobot must lie between 0 and 100 inclusive: 0 and 100 pass,
        /// while -0.5 or 100.01 return the rejection message. Nama is checked before Bobot.
        /// </summary>
        public string AddBobotKecukupan(int IdUser, string Nama, double Bobot)
        {
            try
            {
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Bobot < 0 || Bobot > 100)
                {
                    return "bobot salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbBobotKecukupan model = new TbBobotKecukupan()
                        {
                            Nama = Nama,
                            Bobot = Bobot,
                            Status = 1,
                            CreatedBy = IdUser,
                            CreatedDate = commonService.GetCurrdate()
                        };
                        con.Insert<TbBobotKecukupan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddBobotKecukupan", ex);
            }
        }

        /// <summary>
        /// Applies the same Nama and 0 to 100 checks as the add path, then overwrites Nama and
        /// Bobot and stamps UpdatedBy and UpdatedDate. Status, CreatedBy and CreatedDate keep their
        /// stored values because the loaded entity is updated in place.
        /// </summary>
        public string EditBobotKecukupan(int IdUser, BobotModel Data)
        {
            try
            {
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Data.Bobot < 0 || Data.Bobot > 100)
                {
                    return "bobot salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbBobotKecukupan>(Data.Id);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.Nama = Data.Nama;
                        model.Bobot = Data.Bobot;
                        model.UpdatedBy = IdUser;
                        model.UpdatedDate = commonService.GetCurrdate();
                        con.Update<TbBobotKecukupan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditBobotKecukupan", ex);
            }
        }

        /// <summary>
        /// Removes the row outright instead of changing Status. A missing Id returns the not-found
        /// message.
        /// </summary>
        public string DeleteBobotKecukupan(int IdUser, int Id)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbBobotKecukupan>(Id);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbBobotKecukupan>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteBobotKecukupan", ex);
            }
        }




        /// <summary>
        /// Same mapping as GetBobotKecukupans, for TbBobotKetersediaan, with IdBobotKetersediaan
        /// surfacing as Id. A BobotModel on its own does not show which of the three tables it came
        /// from, so callers must keep track of that.
        /// </summary>
        public List<BobotModel> GetBobotKetersediaans(out string oMessage)
        {
            oMessage = string.Empty;
            List<BobotModel> data = new List<BobotModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = con.GetList<TbBobotKetersediaan>();
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        BobotModel model = new BobotModel();
                        model.Id = item.IdBobotKetersediaan;
                        model.Nama = item.Nama;
                        model.Bobot = item.Bobot;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetBobotKetersediaans", ex);
                return null;
            }
        }

        /// <summary>
        /// Key lookup on TbBobotKetersediaan. Any Id passed here is treated as an
        /// IdBobotKetersediaan, even one that came from another Bobot list.
        /// </summary>
        public BobotModel GetBobotKetersediaan(int Id, out string oMessage)
        {
            oMessage = string.Empty;
            BobotModel data = new BobotModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbBobotKetersediaan>(Id);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.Id = item.IdBobotKetersediaan;
                    data.Nama = item.Nama;
                    data.Bobot = item.Bobot;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetBobotKetersediaan", ex);
                return null;
            }
        }

        /// <summary>
        /// Same rules as AddBobotKecukupan: Nama must not be empty, Bobot must lie between 0 and
        /// 100, and the row is inserted with Status 1 and the creation audit fields.
        /// </summary>
        public string AddBobotKetersediaan(int IdUser, string Nama, double Bobot)
        {
            try
            {
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Bobot < 0 || Bobot > 100)
                {
                    return "bobot salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbBobotKetersediaan model = new TbBobotKetersediaan()
                        {
                            Nama = Nama,
                            Bobot = Bobot,
                            Status = 1,
                            CreatedBy = IdUser,
                            CreatedDate = commonService.GetCurrdate()
                        };
                        con.Insert<TbBobotKetersediaan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddBobotKetersediaan", ex);
            }
        }

        /// <summary>
        /// Data.Id is treated as an IdBobotKetersediaan key. Nama and Bobot are replaced and the
        /// update audit pair is stamped; the creation fields and Status are kept.
        /// </summary>
        public string EditBobotKetersediaan(int IdUser, BobotModel Data)
        {
            try
            {
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Data.Bobot < 0 || Data.Bobot > 100)
                {
                    return "bobot salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbBobotKetersediaan>(Data.Id);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.Nama = Data.Nama;
                        model.Bobot = Data.Bobot;
                        model.UpdatedBy = IdUser;
                        model.UpdatedDate = commonService.GetCurrdate();
                        con.Update<TbBobotKetersediaan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditBobotKetersediaan", ex);
            }
        }

        /// <summary>
        /// Load-then-delete by IdBobotKetersediaan; rows of any Status can be removed.
        /// </summary>
        public string DeleteBobotKetersediaan(int IdUser, int Id)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbBobotKetersediaan>(Id);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbBobotKetersediaan>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteBobotKetersediaan", ex);
            }
        }



        /// <summary>
        /// Lists TbBobotKondisi rows, with IdBobotKondisi mapped to the shared Id property. An
        /// empty table returns null with a message.
        /// </summary>
        public List<BobotModel> GetBobotKondisis(out string oMessage)
        {
            oMessage = string.Empty;
            List<BobotModel> data = new List<BobotModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = con.GetList<TbBobotKondisi>();
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        BobotModel model = new BobotModel();
                        model.Id = item.IdBobotKondisi;
                        model.Nama = item.Nama;
                        model.Bobot = item.Bobot;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetBobotKondisis", ex);
                return null;
            }
        }

        /// <summary>
        /// Key lookup on TbBobotKondisi, returning Id, Nama and Bobot.
        /// </summary>
        public BobotModel GetBobotKondisi(int Id, out string oMessage)
        {
            oMessage = string.Empty;
            BobotModel data = new BobotModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbBobotKondisi>(Id);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.Id = item.IdBobotKondisi;
                    data.Nama = item.Nama;
                    data.Bobot = item.Bobot;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetBobotKondisi", ex);
                return null;
            }
        }

        /// <summary>
        /// Bobot is a double, so fractional weights such as 12.5 are accepted; the range test
        /// includes both ends. New rows get Status 1 and the creation audit fields.
        /// </summary>
        public string AddBobotKondisi(int IdUser, string Nama, double Bobot)
        {
            try
            {
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Bobot < 0 || Bobot > 100)
                {
                    return "bobot salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbBobotKondisi model = new TbBobotKondisi()
                        {
                            Nama = Nama,
                            Bobot = Bobot,
                            Status = 1,
                            CreatedBy = IdUser,
                            CreatedDate = commonService.GetCurrdate()
                        };
                        con.Insert<TbBobotKondisi>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddBobotKondisi", ex);
            }
        }

        /// <summary>
        /// Same update rules as the other two Bobot edits, applied to the TbBobotKondisi row keyed
        /// by Data.Id.
        /// </summary>
        public string EditBobotKondisi(int IdUser, BobotModel Data)
        {
            try
            {
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Data.Bobot < 0 || Data.Bobot > 100)
                {
                    return "bobot salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbBobotKondisi>(Data.Id);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.Nama = Data.Nama;
                        model.Bobot = Data.Bobot;
                        model.UpdatedBy = IdUser;
                        model.UpdatedDate = commonService.GetCurrdate();
                        con.Update<TbBobotKondisi>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditBobotKondisi", ex);
            }
        }

        /// <summary>
        /// Load-then-delete by IdBobotKondisi; a missing key returns the not-found message.
        /// </summary>
        public string DeleteBobotKondisi(int IdUser, int Id)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbBobotKondisi>(Id);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbBobotKondisi>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteBobotKondisi", ex);
            }
        }



        #endregion

        #region JenisLokpri
        /// <summary>
        /// Lists TbJenisLokpri rows as IdJenisLokpri and Nama. GetPertanyaans joins to this table
        /// by IdJenisLokpri to show the name beside each question.
        /// </summary>
        public List<JenisLokpriModel> GetJenisLokpris(out string oMessage)
        {
            oMessage = string.Empty;
            List<JenisLokpriModel> data = new List<JenisLokpriModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = con.GetList<TbJenisLokpri>();
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        JenisLokpriModel model = new JenisLokpriModel();
                        model.IdJenisLokpri = item.IdJenisLokpri;
                        model.Nama = item.Nama;

                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetJenisLokpris", ex);
                return null;
            }
        }
        #endregion

        #region Variabel

        /// <summary>
        /// Joins TbVariabel to TbJenisVariabel in memory to show the type's Nama beside each
        /// variable; the inner join omits a variable whose IdJenisVariabel has no match. Both
        /// tables are fetched once, when the query is built, but the query itself is deferred, so
        /// Count() and the foreach each re-run the in-memory join.
        /// </summary>
        public List<VariabelListModel> GetVariabels(out string oMessage)
        {
            oMessage = string.Empty;
            List<VariabelListModel> data = new List<VariabelListModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = from a in con.GetList<TbVariabel>()
                                join b in con.GetList<TbJenisVariabel>() on a.IdJenisVariabel equals b.IdJenisVariabel
                                select new { a, b };
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        VariabelListModel model = new VariabelListModel();
                        model.IdVariabel = item.a.IdVariabel;
                        model.JenisVariabel = item.b.Nama;
                        model.Nama = item.a.Nama;
                        model.Presentase = item.a.Presentase;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetVariabels", ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike the list view, this returns IdJenisVariabel rather than the type's name;
        /// Presentase is copied as stored.
        /// </summary>
        public VariabelModel GetVariabel(int IdVariabel, out string oMessage)
        {
            oMessage = string.Empty;
            VariabelModel data = new VariabelModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbVariabel>(IdVariabel);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.IdVariabel = item.IdVariabel;
                    data.IdJenisVariabel = item.IdJenisVariabel;
                    data.Nama = item.Nama;
                    data.Presentase = item.Presentase;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetVariabel", ex);
                return null;
            }
        }

        /// <summary>
        /// Checks run in the order IdJenisVariabel, Nama, Presentase, and the first failure is
        /// returned. Presentase must be an integer from 1 to 100 inclusive: 0 gets the first
        /// Presentase message, 101 the second, and 100 itself passes. The type id is only checked
        /// to be positive, not to exist.
        /// </summary>
        public string AddVariabel(int IdUser, int IdJenisVariabel, string Nama, int Presentase)
        {
            try
            {
                if (IdJenisVariabel <= 0)
                {
                    return "jenis variabel harus dipilih";
                }
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Presentase <= 0)
                {
                    return "presentase harus lebih besar dari nol";
                }
                if (Presentase > 100)
                {
                    return "presentase harus lebih kecil dari 100";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbVariabel model = new TbVariabel()
                        {
                            IdJenisVariabel = IdJenisVariabel,
                            Nama = Nama,
                            Presentase = Presentase,
                            CreatedBy = IdUser,
                            CreatedDate = commonService.GetCurrdate()
                        };
                        con.Insert<TbVariabel>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddVariabel", ex);
            }

        }

        /// <summary>
        /// Re-runs the add checks on Data, then overwrites IdJenisVariabel, Nama and Presentase on
        /// the loaded row and stamps the update audit fields; CreatedBy and CreatedDate keep their
        /// stored values.
        /// </summary>
        public string EditVariabel(int IdUser, VariabelModel Data)
        {
            try
            {
                if (Data.IdJenisVariabel <= 0)
                {
                    return "jenis variabel harus dipilih";
                }
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Data.Presentase <= 0)
                {
                    return "presentase harus lebih besar dari nol";
                }
                if (Data.Presentase > 100)
                {
                    return "presentase harus lebih kecil dari 100";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbVariabel>(Data.IdVariabel);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.IdJenisVariabel = Data.IdJenisVariabel;
                        model.Nama = Data.Nama;
                        model.Presentase = Data.Presentase;
                        model.UpdatedBy = IdUser;
                        model.UpdatedDate = commonService.GetCurrdate();
                        con.Update<TbVariabel>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditVariabel", ex);
            }

        }

        /// <summary>
        /// TbIndikator rows point at TbVariabel through IdVariabel, as GetIndikators shows. This
        /// delete leaves them alone, so the database decides whether it may go ahead.
        /// </summary>
        public string DeleteVariabel(int IdUser, int IdVariabel)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbVariabel>(IdVariabel);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbVariabel>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteVariabel", ex);
            }
        }

        #endregion

        #region Indikator

        /// <summary>
        /// The inner join to TbVariabel puts the variable's Nama beside each indicator, and an
        /// indicator whose variable has no match drops out of the list. Type is passed through as
        /// the stored integer.
        /// </summary>
        public List<IndikatorListModel> GetIndikators(out string oMessage)
        {
            oMessage = string.Empty;
            List<IndikatorListModel> data = new List<IndikatorListModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = from a in con.GetList<TbIndikator>()
                                join b in con.GetList<TbVariabel>() on a.IdVariabel equals b.IdVariabel
                                select new { a, b };
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        IndikatorListModel model = new IndikatorListModel();
                        model.IdIndikator = item.a.IdIndikator;
                        model.Variabel = item.b.Nama;
                        model.Nama = item.a.Nama;
                        model.Type = item.a.Type;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetIndikators", ex);
                return null;
            }
        }

        /// <summary>
        /// Key lookup on TbIndikator, returning the IdVariabel key and Type as stored.
        /// </summary>
        public IndikatorModel GetIndikator(int IdIndikator, out string oMessage)
        {
            oMessage = string.Empty;
            IndikatorModel data = new IndikatorModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbIndikator>(IdIndikator);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.IdIndikator = item.IdIndikator;
                    data.IdVariabel = item.IdVariabel;
                    data.Nama = item.Nama;
                    data.Type = item.Type;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetIndikator", ex);
                return null;
            }
        }

        /// <summary>
        /// Type must be 1, 2, 3 or 4; the four inequality tests reject anything else, such as 0 or
        /// 5. Checks run in the order IdVariabel, Nama, Type, and the creation audit fields come
        /// from IdUser and GetCurrdate.
        /// </summary>
        public string AddIndikator(int IdUser, int IdVariabel, string Nama, int Type)
        {
            try
            {
                if (IdVariabel <= 0)
                {
                    return "variabel harus dipilih";
                }
                if (string.IsNullOrEmpty(Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Type != 1 && Type != 2 && Type != 3 && Type != 4)
                {
                    return "type salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbIndikator model = new TbIndikator()
                        {
                            IdVariabel = IdVariabel,
                            Nama = Nama,
                            Type = Type,
                            CreatedBy = IdUser,
                            CreatedDate = commonService.GetCurrdate()
                        };
                        con.Insert<TbIndikator>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddIndikator", ex);
            }

        }

        /// <summary>
        /// Runs the same three checks on Data, then replaces IdVariabel, Nama and Type on the
        /// loaded row and stamps UpdatedBy and UpdatedDate.
        /// </summary>
        public string EditIndikator(int IdUser, IndikatorModel Data)
        {
            try
            {
                if (Data.IdVariabel <= 0)
                {
                    return "variabel harus dipilih";
                }
                if (string.IsNullOrEmpty(Data.Nama))
                {
                    return "nama tidak boleh kosong";
                }
                if (Data.Type != 1 && Data.Type != 2 && Data.Type != 3 && Data.Type != 4)
                {
                    return "type salah";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbIndikator>(Data.IdIndikator);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.IdVariabel = Data.IdVariabel;
                        model.Nama = Data.Nama;
                        model.Type = Data.Type;
                        model.UpdatedBy = IdUser;
                        model.UpdatedDate = commonService.GetCurrdate();
                        con.Update<TbIndikator>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditIndikator", ex);
            }

        }

        /// <summary>
        /// TbPertanyaan rows refer to an indicator through IdIndikator; they are not checked before
        /// this delete, so any refusal comes from the database as an exception message.
        /// </summary>
        public string DeleteIndikator(int IdUser, int IdIndikator)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbIndikator>(IdIndikator);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbIndikator>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeleteIndikator", ex);
            }
        }

        #endregion

        #region Pertanyaan

        /// <summary>
        /// Joins each question to its indicator and its JenisLokpri with inner joins, so a question
        /// missing either match is not listed. BobotDefault is nullable and is copied as is, null
        /// included.
        /// </summary>
        public List<PertanyaanListModel> GetPertanyaans(out string oMessage)
        {
            oMessage = string.Empty;
            List<PertanyaanListModel> data = new List<PertanyaanListModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = from a in con.GetList<TbPertanyaan>()
                                join b in con.GetList<TbIndikator>() on a.IdIndikator equals b.IdIndikator
                                join c in con.GetList<TbJenisLokpri>() on a.IdJenisLokpri equals c.IdJenisLokpri
                                select new { a, b , c};
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        PertanyaanListModel model = new PertanyaanListModel();
                        model.IdPertanyaan = item.a.IdPertanyaan;
                        model.Indikator = item.b.Nama;
                        model.Pertanyaan = item.a.Pertanyaan;
                        model.BobotDefault = item.a.BobotDefault;
                        model.JenisLokpri = item.c.Nama;
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetPertanyaans", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the foreign keys IdIndikator and IdJenisLokpri rather than their names, together
        /// with the question text and BobotDefault.
        /// </summary>
        public PertanyaanModel GetPertanyaan(int IdPertanyaan, out string oMessage)
        {
            oMessage = string.Empty;
            PertanyaanModel data = new PertanyaanModel();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var item = con.Get<TbPertanyaan>(IdPertanyaan);
                    //prepare data
                    if (item == null)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    data.IdPertanyaan = item.IdPertanyaan;
                    data.IdIndikator = item.IdIndikator;
                    data.Pertanyaan = item.Pertanyaan;
                    data.BobotDefault = item.BobotDefault;
                    data.IdJenisLokpri = item.IdJenisLokpri;
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetPertanyaan", ex);
                return null;
            }
        }

        /// <summary>
        /// BobotDefault is optional and not validated: null is stored as null, and the 0 to 100
        /// range of the Bobot tables does not apply. An empty question text returns the same
        /// message the name checks use elsewhere.
        /// </summary>
        public string AddPertanyaan(int IdUser, int IdIndikator, string Pertanyaan, int? BobotDefault, int IdJenisLokpri)
        {
            try
            {
                if (IdIndikator <= 0)
                {
                    return "indikator harus dipilih";
                }
                if (string.IsNullOrEmpty(Pertanyaan))
                {
                    return "nama tidak boleh kosong";
                }
                if (IdJenisLokpri <= 0)
                {
                    return "jenis lokasi prioritas harus dipilih";
                }


                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        TbPertanyaan model = new TbPertanyaan()
                        {
                            IdIndikator = IdIndikator,
                            Pertanyaan = Pertanyaan,
                            BobotDefault = BobotDefault,
                            IdJenisLokpri = IdJenisLokpri,
                            CreatedBy = IdUser,
                            CreatedDate = commonService.GetCurrdate()
                        };
                        con.Insert<TbPertanyaan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "AddPertanyaan", ex);
            }

        }

        /// <summary>
        /// Same checks as AddPertanyaan. Then the indicator, text, BobotDefault and JenisLokpri are
        /// all replaced from Data, so a null BobotDefault in Data clears the stored one.
        /// </summary>
        public string EditPertanyaan(int IdUser, PertanyaanModel Data)
        {
            try
            {
                if (Data.IdIndikator <= 0)
                {
                    return "indikator harus dipilih";
                }
                if (string.IsNullOrEmpty(Data.Pertanyaan))
                {
                    return "nama tidak boleh kosong";
                }
                if (Data.IdJenisLokpri <= 0)
                {
                    return "jenis lokasi prioritas harus dipilih";
                }

                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbPertanyaan>(Data.IdPertanyaan);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        model.IdIndikator = Data.IdIndikator;
                        model.Pertanyaan = Data.Pertanyaan;
                        model.BobotDefault = Data.BobotDefault;
                        model.IdJenisLokpri = Data.IdJenisLokpri;
                        model.UpdatedBy = IdUser;
                        model.UpdatedDate = commonService.GetCurrdate();
                        con.Update<TbPertanyaan>(model);

                        dbTransaction.Commit();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "EditPertanyaan", ex);
            }

        }

        /// <summary>
        /// Load-then-delete by IdPertanyaan; a missing key returns the not-found message.
        /// </summary>
        public string DeletePertanyaan(int IdUser, int IdPertanyaan)
        {
            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    con.Open();
                    using (IDbTransaction dbTransaction = con.BeginTransaction())
                    {
                        var model = con.Get<TbPertanyaan>(IdPertanyaan);
                        if (model == null)
                        {
                            return "data tidak ada";
                        }

                        con.Delete<TbPertanyaan>(model);

                        dbTransaction.Commit();
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return commonService.GetErrorMessage(ServiceName + "DeletePertanyaan", ex);
            }
        }
        #endregion

        #region Jenis Variabel

        /// <summary>
        /// An identity projection over all TbJenisVariabel rows, each mapped to IdJenisVariabel and
        /// Nama. These ids are the values AddVariabel and EditVariabel store as IdJenisVariabel.
        /// </summary>
        public List<JenisVariabelModel> GetJenisVariabels(out string oMessage)
        {
            oMessage = string.Empty;
            List<JenisVariabelModel> data = new List<JenisVariabelModel>();

            try
            {
                using (IDbConnection con = commonService.DbConnection())
                {
                    //get data
                    var items = from a in con.GetList<TbJenisVariabel>() select a;
                    //prepare data
                    if (items == null || items.Count() == 0)
                    {
                        oMessage = "data tidak ada";
                        return null;
                    }

                    foreach (var item in items)
                    {
                        JenisVariabelModel model = new JenisVariabelModel() { IdJenisVariabel = item.IdJenisVariabel, Nama = item.Nama };
                        data.Add(model);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                oMessage = commonService.GetErrorMessage(ServiceName + "GetJenisVariabels", ex);
                return null;
            }
        }

        #endregion
    }
}
