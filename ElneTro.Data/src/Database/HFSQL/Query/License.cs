/*
 * Reads and writes rows of the BorneLicense table for the ILicense contract by building SQL text
 * and passing it to the shared DatabaseContext. Reads go through FirstOrDefault and MapperLicense,
 * and writes go through Execute. Rows are addressed by Reference, and every string value passes
 * through Escape before it is placed between quotes. Create and Update both write the three date
 * columns as 14-digit yyyyMMddHHmmss text.
 */
using System;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class License : ILicense
    {
        private readonly DatabaseContext _ctx;

        public License(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Doubles every backslash and single quote so a value can sit inside a quoted SQL literal,
        /// e.g. O'Brien becomes O''Brien; null stays null and is concatenated as an empty string.
        /// </summary>
        private static string Escape(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// A null or empty reference returns null. A reference with no matching row returns a new,
        /// default License instead, so callers must tell these two cases apart.
        /// </summary>
        public DAO.License Get(string reference)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return null;
            }
            string str = "SELECT * FROM BorneLicense WHERE Reference = '" + Escape(reference) + "'";
            DAO.License result = new();
            var l = _ctx.FirstOrDefault(str);
            if (l != null)
            {
                result = MapperLicense.Map(l);
            }
            return result;
        }

        /// <summary>
        /// Takes whichever row FirstOrDefault yields first, with no filter or ordering. An empty
        /// table gives a default License, not null.
        /// </summary>
        public DAO.License Get()
        {
            string str = "SELECT * FROM BorneLicense";
            DAO.License result = new();
            var l = _ctx.FirstOrDefault(str);
            if (l != null)
            {
                result = MapperLicense.Map(l);
            }
            return result;
        }

        public void Update(DAO.License license)
        {
            // State is inlined unquoted, the dates as quoted yyyyMMddHHmmss text, and
            // ActivationFail through SqlValue. The row is matched by Reference, so a Reference
            // with no row leaves the table unchanged.
            string str = $"UPDATE BorneLicense SET State = {license.State}, DateStart = '" + license.DateStart.ToString("yyyyMMddHHmmss") + "', DateEnd = '" + license.DateEnd.ToString("yyyyMMddHHmmss") + "', " + $"SecureKey = '{Escape(license.SecureKey)}', DateLastConnection = '" + license.DateLastConnection.ToString("yyyyMMddHHmmss") + "', ActivationFail = " + SqlValue(license.ActivationFail) + $" WHERE Reference = '{Escape(license.Reference)}'";
            _ctx.Execute(str);
        }

        public void UpdateState(DAO.License license)
        {
            // As with the other backends, which mark the entity Deleted, the row is removed; only
            // its Reference is used.
            string sql = $"DELETE FROM BorneLicense WHERE Reference = '{Escape(license.Reference)}'";
            _ctx.Execute(sql);
        }

        public void Create(DAO.License model)
        {
            // The column list and the VALUES list must stay in the same order. No generated Id is
            // read back; the row is found later by its Reference.
            string str = $"INSERT INTO BorneLicense (Reference, State, DateStart, DateEnd, SecureKey, DateLastConnection, ActivationFail) " + $"VALUES ('{Escape(model.Reference)}', {model.State}, '" + model.DateStart.ToString("yyyyMMddHHmmss") + "', '" + model.DateEnd.ToString("yyyyMMddHHmmss") + "', " + $"'{Escape(model.SecureKey)}', '" + model.DateLastConnection.ToString("yyyyMMddHHmmss") + "', " + SqlValue(model.ActivationFail) + ")";
            _ctx.Execute(str);
        }

        /// <summary>
        /// Has the same effect as UpdateState: the row with this Reference is removed.
        /// </summary>
        public void Delete(DAO.License model)
        {
            string sql = $"DELETE FROM BorneLicense WHERE Reference = '{Escape(model.Reference)}'";
            _ctx.Execute(sql);
        }

        /// <summary>
        /// Removes every license row, since there is no WHERE clause.
        /// </summary>
        public void DeleteAll()
        {
            string sql = $"DELETE FROM BorneLicense";
            _ctx.Execute(sql);
        }
    }
}
