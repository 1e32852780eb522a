/*
 * Stores keyed locks in BorneLock, each identified by a Key/Value pair and carrying its creation
 * time and LifeTime. Get and Delete match on that pair. Update matches on the Id that Create
 * obtains from DatabaseContext.Insert, so Update needs a model whose Id has been set, for example
 * by Create. Strings are escaped and quoted, and CreatedAt is written as yyyyMMddHHmmss text.
 */
using System;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Lock : ILock
    {
        private readonly DatabaseContext _ctx;

        public Lock(DatabaseContext context)
        {
            _ctx = context;
        }

        private static string Escape(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// A missing lock comes back as null.
        /// </summary>
        public DAO.Lock Get(string type, string value)
        {
            // Both parts must match: type is compared with the Key column and value with the Value
            // column.
            string str = string.Format("SELECT * FROM BorneLock WHERE [Key] = '{0}' AND [Value] = '{1}'", Escape(type), Escape(value));
            DAO.Lock result = null;
            var l = _ctx.FirstOrDefault(str);
            if (l != null)
            {
                result = MapperLock.Map(l);
            }
            return result;
        }

        public void Delete(string type, string value)
        {
            string sql = string.Format("DELETE FROM BorneLock WHERE [Key] = '{0}' AND [Value] = '{1}'", Escape(type), Escape(value));
            _ctx.Execute(sql);
        }

        public void Create(DAO.Lock model)
        {
            // Insert returns the new row's Id, which is written back onto the model so that a
            // later Update can find the row.
            string str = "INSERT INTO BorneLock (CreatedAt, [Key], [Value], LifeTime) " + $"VALUES ('" + model.CreatedAt.ToString("yyyyMMddHHmmss") + "', " + $"'{Escape(model.Key)}', '{Escape(model.Value)}', {SqlValue(model.LifeTime)})";
            model.Id = _ctx.Insert(str);
        }

        public void Update(DAO.Lock model)
        {
            string str = $"UPDATE BorneLock SET CreatedAt = '" + model.CreatedAt.ToString("yyyyMMddHHmmss") + $"', [Key] = '{Escape(model.Key)}', [Value] = '{Escape(model.Value)}', " + $"LifeTime = {SqlValue(model.LifeTime)} WHERE Id = {model.Id}";
            _ctx.Execute(str);
        }

        public void Reset()
        {
            // Clears every lock whose Key is set; only rows with a null Key remain.
            string sql = $"DELETE FROM BorneLock WHERE [Key] IS NOT NULL";
            _ctx.Execute(sql);
        }
    }
}
