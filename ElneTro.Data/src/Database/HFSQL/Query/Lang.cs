/*
 * Reads and writes translated text rows in BorneLang. Each row is tied to an entity by EntityType
 * and EntityId, and to a culture by its ISO code. A list read that finds nothing gives an empty
 * list, and a read by a single id gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using ElneTro.Data.Database.HFSQL.Mapper;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Lang : ILang
    {
        private readonly DatabaseContext _ctx;

        public Lang(DatabaseContext context)
        {

            _ctx = context;
        }

        /* GET ALL */
        public List<DAO.Lang> Get()
        {

            string sql = "SELECT * FROM BorneLang";

            List<DAO.Lang> data = new List<DAO.Lang>();
            List<object> results = _ctx.ToList(sql);

            if (results != null)
            {

                data = MapperLang.MapList(results);
            }
            return data;
        }

        /* GET BY ID */
        public DAO.Lang Get(int id)
        {

            string sql = $"SELECT * FROM BorneLang WHERE Id = {id}";
            DAO.Lang lang = null;
            var result = _ctx.FirstOrDefault(sql);

            if (result != null)
            {
                lang = MapperLang.Map(result);
            }

            return lang;
        }

        public List<DAO.Lang> Get(int entityType, string culture)
        {

            // Returns every translation for one entity type in one culture. A null culture
            // interpolates as empty text, so the filter becomes ISO = ''.
            string sql = $"SELECT * FROM BorneLang WHERE EntityType = {entityType} AND ISO = '{culture?.Replace("'", "''")}'";

            List<DAO.Lang> data = new List<DAO.Lang>();
            List<object> results = _ctx.ToList(sql);

            if (results != null)
            {

                data = MapperLang.MapList(results);
            }
            return data;
        }
        /// <summary>
        /// Narrows the lookup to a single entity, but still returns a list because more than one
        /// row can match.
        /// </summary>
        public List<DAO.Lang> Get(int entityType, int entityId, string culture)
        {

            string sql = $"SELECT * FROM BorneLang WHERE EntityType = {entityType} AND EntityId = {entityId} AND ISO = '{culture?.Replace("'", "''")}'";

            List<DAO.Lang> data = new List<DAO.Lang>();
            List<object> results = _ctx.ToList(sql);

            if (results != null)
            {

                data = MapperLang.MapList(results);
            }
            return data;
        }
        public void Update(DAO.Lang model)
        {

            // [Value] is bracketed so the column name is read as an identifier rather than a
            // keyword. All five columns are rewritten from the model.
            string sql = $"UPDATE BorneLang SET ISO = '{model.ISO?.Replace("'", "''")}', EntityType = {model.EntityType}, EntityId = {model.EntityId}, Name = '{model.Name?.Replace("'", "''")}', [Value] = '{model.Value?.Replace("'", "''")}' WHERE Id = {model.Id}";

            _ctx.Execute(sql);
        }
        public void Create(DAO.Lang model)
        {

            // EntityType and EntityId are written unquoted, and Insert's return value becomes the
            // model's Id.
            string sql = $"INSERT INTO BorneLang (ISO, EntityType, EntityId, Name, [Value]) " + $"VALUES ('{model.ISO?.Replace("'", "''")}', {model.EntityType}, {model.EntityId}, '{model.Name?.Replace("'", "''")}', '{model.Value?.Replace("'", "''")}')";

            model.Id = _ctx.Insert(sql);
        }
    }
}
