/*
 * Runs SQL text on an HFSQL server through a WL.cHyperfileManager and turns each JSON reply into a
 * list of row objects. The constructor takes login, password, host, port and database name from
 * one pipe-separated string, and DatabaseExist hands them to the manager to connect. Execute,
 * Insert, FirstOrDefault and ToList all go through ResultOrError, which deserializes the reply
 * into HFSQLResult and logs and throws HFSQLException on a failed query. Insert sends a second
 * query through the same manager to read the id the server assigned.
 */
using ElneTro.Common;
using ElneTro.Data.DAO;
using ElneTro.Data.Error;
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Linq;
using WL;

namespace ElneTro.Data.Database.HFSQL
{
    public class DatabaseContext
    {
        public DbSet<DatabaseVersion> DatabaseVersion { get; set; }
        public DbSet<Category> Category { get; set; }
        public DbSet<License> License { get; set; }
        public DbSet<Menu> Menu { get; set; }
        public DbSet<MenuProduct> MenuProduct { get; set; }
        public DbSet<Params> Params { get; set; }
        public DbSet<Product> Product { get; set; }
        public DbSet<Lang> Lang { get; set; }
        public DbSet<ProductCategory> ProductCategory { get; set; }
        public DbSet<Custom> Custom { get; set; }
        public DbSet<CustomValue> CustomValue { get; set; }
        public DbSet<Allergen> Allergen { get; set; }
        public DbSet<Cart> Cart { get; set; }
        public DbSet<ReplacementProduct> ReplacementProduct { get; set; }
        public DbSet<SuggestionProduct> SuggestionProduct { get; set; }
        public DbSet<LinkedProduct> LinkedProduct { get; set; }
        public DbSet<DatabaseHistory> DatabaseHistory { get; set; }
        public DbSet<Lock> Lock { get; set; }
        public DbSet<ProductAllergen> ProductAllergen { get; set; }
        public DbSet<CustomProduct> CustomProduct { get; set; }
        public DbSet<GroupedProduct> GroupedProduct { get; set; }


        /// <summary>
        /// One manager serves every query, so the LAST_INSERT_ID query in Insert reaches the same
        /// manager object as the INSERT before it.
        /// </summary>
        private readonly WL.cHyperfileManager _manager;
        /// <summary>
        /// These fields are not readonly because Net_connecterBase takes them by ref, and C#
        /// forbids passing a readonly field by ref outside a constructor.
        /// </summary>
        private string _dbLogin;
        private string _dbPassword;
        private string _dbHost;
        private string _dbName;
        private int _dbPort;


       /// <summary>
       /// Expects "login|password|host|port|name". For example "u|p|srv|1234|Base" gives port 1234
       /// and name "Base". Fewer than five parts throws IndexOutOfRangeException, and a port that
       /// is not a number throws FormatException.
       /// </summary>
       public DatabaseContext(string connectionString)
        {
            _manager = new WL.cHyperfileManager();

            _dbLogin = connectionString.Split('|')[0];
            _dbPassword = connectionString.Split('|')[1];
            _dbHost = connectionString.Split('|')[2];
            _dbPort = Convert.ToInt32(connectionString.Split('|')[3]);
            _dbName = connectionString.Split('|')[4];
        }

        public bool DatabaseExist()
        {
            // Returns the manager's answer as a bool. Because the arguments are passed by ref, the
            // call may write back into the connection fields.
            return _manager.Net_connecterBase(ref _dbLogin, ref _dbPassword, ref _dbHost, ref _dbName, ref _dbPort);
        }


        #region Query

        /// <summary>
        /// The rows are discarded, but a failed query still throws through ResultOrError.
        /// </summary>
        public void Execute(string query)
        {
            ResultOrError(query);
        }

        /// <summary>
        /// Runs an INSERT and returns the automatic id the server gave the new row.
        /// </summary>
        public int Insert(string query)
        {
            ResultOrError(query);
            // Reads the id member of the first row of a follow-up query on the same manager.
            dynamic data = FirstOrDefault("SELECT LAST_INSERT_ID() AS Id");
            return Convert.ToInt32(data.id);
        }

        public object FirstOrDefault(string query)
        {
            // Returns null when the query yields no rows.
            return ResultOrError(query).FirstOrDefault();
        }

        public List<object> ToList(string query)
        {
            return ResultOrError(query);
        }

        /// <summary>
        /// A value as SQL text: NULL for null, and numbers in the invariant culture, so 0.055 is
        /// never written 0,055.
        /// </summary>
        public static string SqlValue(object value)
        {
            return value == null ? "NULL" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The query text is passed by ref because the manager's method takes a ref string.
        /// </summary>
        private List<object> ResultOrError(string response)
        {
            try
            {
                List<object> outputList = new List<object>();

                HFSQLResult result = JsonConvert.DeserializeObject<HFSQLResult>(_manager.NET_HExécuteRequêteSQL_retourJson(ref response));
                // A failure counts only when the code is nonzero and no record set came back. A
                // nonzero code that still carries a record set is returned as rows.
                if (result.ResultCode != 0 && result.Data == null)
                {
                    ServiceLog.Write("HFSQL ERREUR : " + result.Message, false);
                    throw new HFSQLException(result.Message);
                }

                // Each dictionary entry is one record. Only its field-value object is kept, and
                // the dictionary keys are dropped.
                foreach (var item in result.Data.ResultList)
                {
                    outputList.Add(item.Value.Data);
                }

                return outputList;
            }
            catch (HFSQLException e)
            {
                ServiceLog.Write("HFSQL ERREUR : " + e.Message, false);
                throw new HFSQLException(e.Message);
            }
        }
        #endregion

    }

    /// <summary>
    /// The JSON envelope the manager returns, with its keys mapped by JsonProperty.
    /// </summary>
    public class HFSQLResult
    {
        [JsonProperty("sql")]
        public string Query { get; set; }
        [JsonProperty("base")]
        public string DbName { get; set; }
        [JsonProperty("adresse")]
        public string DbHost { get; set; }
        [JsonProperty("messageResultat")]
        public string Message { get; set; }
        /// <summary>
        /// ResultOrError treats 0 as success.
        /// </summary>
        [JsonProperty("codeResultat")]
        public int ResultCode { get; set; }
        [JsonProperty("recordSet")]
        public HFSQLResultData Data { get; set; }
    }

    public class HFSQLResultData
    {
        [JsonProperty("nomFichierDB")]
        public string FileName { get; set; }
        [JsonProperty("tblRecord")]
        public Dictionary<string, HFSQLResultDataList> ResultList { get; set; }
    }

    public class HFSQLResultDataList
    {
        [JsonProperty("nomTable")]
        public string TableName { get; set; }
        [JsonProperty("nomRubrikCle")]
        public string KeyName { get; set; }
        [JsonProperty("valeurRubrikCle")]
        public string KeyValue { get; set; }
        [JsonProperty("nomRubrikIdAuto")]
        public string IdName { get; set; }
        [JsonProperty("valeurRubrikIdAuto")]
        public string IdValue { get; set; }
        /// <summary>
        /// Declared dynamic, so Newtonsoft fills it with a JSON token whose members are the columns
        /// the query produced.
        /// </summary>
        [JsonProperty("tblChampValeur")]
        public dynamic Data { get; set; }
    }
}
