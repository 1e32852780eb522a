/*
 * Sets up and maintains an HFSQL data store. The constructor builds one DatabaseContext and hands
 * it to every query object, so they all share it. CreateDatabase proceeds only when the database
 * already exists, and then runs one table script for each entry of Tables. ImportData seeds
 * allergens and params only when their tables read as empty. UpgradeDatabase applies versioned
 * scripts from the Update folder in version order, then records ApplicationVersion in
 * BorneDatabaseVersion, which UpdateVersion and GetDatabaseVersion also use; all scripts are read
 * from a Script folder under the application base directory.
 */
using ElneTro.Common;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using System;
using System.IO;

namespace ElneTro.Data.Database.HFSQL
{
    /// <summary>
    /// HFSQL Data Manager
    /// </summary>
    public class DataManagerHFSQL : ADataManager
    {
        /// <summary>
        /// HFSQL Context
        /// </summary>
        private readonly DatabaseContext _context;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionString">HFSQL Connection String</param>
        /// <param name="applicationVersion">Borne Application Version</param>
        public DataManagerHFSQL(string connectionString, string applicationVersion)
        {
            ConnectionString = connectionString;
            ApplicationVersion = applicationVersion;
            // The context is built once and never replaced, so every query object assigned below
            // works against this same instance.
            _context = new DatabaseContext(connectionString);
            Params = new Query.Params(_context);
            Cart = new Query.Cart(_context);
            Category = new Query.Category(_context);
            Product = new Query.Product(_context);
            Custom = new Query.Custom(_context);
            CustomValue = new Query.CustomValue(_context);
            Lang = new Query.Lang(_context);
            License = new Query.License(_context);
            Lock = new Query.Lock(_context);
            Menu = new Query.Menu(_context);
            MenuProduct = new Query.MenuProduct(_context);
            Allergen = new Query.Allergen(_context);
            Repository = new Query.Repository(_context);
            GroupedProduct = new Query.GroupedProduct(_context);
        }

        /// <inheritdoc />
        public override bool DatabaseExist()
        {
            return _context.DatabaseExist();
        }

        /// <inheritdoc />
        public override void Init()
        {
            // The result of CreateDatabase is dropped, so Init gives no sign of whether the table
            // scripts ran.
            CreateDatabase();
        }

        /// <inheritdoc />
        public override bool CreateDatabase()
        {
            try
            {
                // A missing database is reported as false rather than created, so table scripts
                // only ever run against an existing database.
                if (!_context.DatabaseExist())
                {
                    return false;
                }

                CheckIntegrity();

                return true;
            }
            catch (Error.DatabaseCreationException exception)
            {
                ServiceLog.Write("ERROR HFSQL DATABASE CREATION : " + exception.Message);
                return false;
            }
        }

        /// <inheritdoc />
        public override void ImportData()
        {
            try
            {
                // The lifted comparison null > 0 is false, so the import runs both when GetAll
                // returns null and when it returns an empty list; a table with one or more rows is
                // left alone.
                if (!(Allergen.GetAll()?.Count > 0))
                {
                    string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "HFSQL", "Script", "ImportAllergens.sql"));
                    _context.Execute(sql);
                }

                if (!(Params.Get()?.Count > 0))
                {
                    string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "HFSQL", "Script", "ImportParams.sql"));
                    _context.Execute(sql);
                }
            }
            catch (Error.DatabaseCreationException exception)
            {
                ServiceLog.Write("ERROR HFSQL IMPORT DATA : " + exception.Message);
            }
        }

        /// <inheritdoc />
        public override void LoadDemo()
        {
            try
            {
                string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "HFSQL", "Script", "Demo.sql"));
                _context.Execute(sql);
            }
            catch (Error.DatabaseCreationException exception)
            {
                ServiceLog.Write("ERROR HFSQL DEMO DATA : " + exception.Message);
            }
        }

        /// <inheritdoc />
        public override string GetDatabaseVersion()
        {
            dynamic data = _context.FirstOrDefault("SELECT * FROM BorneDatabaseVersion");
            // Returns null when the table has no row, and UpgradeDatabase then falls back to
            // ApplicationVersion.
            return data != null ? MapperDatabaseVersion.Map(data).Version : null;
        }

        /// <inheritdoc />
        public override void UpgradeDatabase()
        {
            // Sorting by System.Version compares numerically, so 1.9.0 runs before 1.10.0, where
            // string order would put 1.10.0 first; a file name that does not parse as a version
            // makes Version throw.
            string[] files = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "HFSQL", "Script", "Update")).OrderBy(f => new Version(Path.GetFileNameWithoutExtension(f))).ToArray();
            foreach (string file in files)
            {
                string script = File.ReadAllText(file);
                FileInfo fileInfo = new FileInfo(file);
                // Replace removes the extension text wherever it appears, so "2.1.0.sql" becomes
                // "2.1.0", the value that is compared with the stored version.
                string fileName = fileInfo.Name.Replace(fileInfo.Extension, "");

                // The stored version is re-read for each file, but the row is only rewritten after
                // the loop, so every script is compared with the same version unless a script
                // changes that table itself; empty scripts are skipped.
                if (ADataManager.IsNewVersion(GetDatabaseVersion() ?? ApplicationVersion, fileName) && !string.IsNullOrEmpty(script))
                {
                    _context.Execute(script);
                }
            }

            dynamic data = _context.FirstOrDefault("SELECT * FROM BorneDatabaseVersion");

            // Whichever scripts ran, the row ends up holding ApplicationVersion, a 14-digit
            // timestamp and IsNew false; the UPDATE has no WHERE clause, so it affects every row.
            if (data != null)
            {
                _context.Execute($"UPDATE BorneDatabaseVersion SET UpdatedAt = '{DateTime.Now:yyyyMMddHHmmss}', Version = '{ApplicationVersion}', IsNew = FALSE");
            }
            else
            {
                _context.Execute($"INSERT INTO BorneDatabaseVersion (UpdatedAt, Version, IsNew) VALUES ('{DateTime.Now:yyyyMMddHHmmss}', '{ApplicationVersion}', FALSE)");
            }
        }

        /// <inheritdoc />
        public override void UpdateVersion(bool isNew)
        {
            dynamic data = _context.FirstOrDefault("SELECT * FROM BorneDatabaseVersion");

            if (data != null)
            {
                // The bool is interpolated as True or False, and Version is kept; only the first
                // insert stamps ApplicationVersion.
                _context.Execute($"UPDATE BorneDatabaseVersion SET UpdatedAt = '{DateTime.Now:yyyyMMddHHmmss}', IsNew = {isNew}");
            }
            else
            {
                _context.Execute($"INSERT INTO BorneDatabaseVersion (UpdatedAt, Version, IsNew) VALUES ('{DateTime.Now:yyyyMMddHHmmss}', '{ApplicationVersion}', {isNew})");
            }
        }

        /// <inheritdoc />
        public override void CheckIntegrity()
        {
            // Scripts run in the order Tables lists them, one file per table named after it; a
            // missing file throws and stops the remaining tables.
            foreach (string table in Tables)
            {
                string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "HFSQL", "Script", "Tables", $"{table}.sql"));
                _context.Execute(sql);
            }
        }
    }
}
