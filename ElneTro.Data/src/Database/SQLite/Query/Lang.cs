/*
 * Queries and saves Lang rows, each tied to an entity by EntityType and EntityId and to a culture
 * by ISO. The Get overloads narrow from the whole table, to one Id, to an entity type in a
 * culture, or to one entity in a culture.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    public class Lang : ElneTro.Data.Query.ILang
    {
        private readonly DatabaseContext _ctx;

        public Lang(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get All Lang items
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Lang> Get()
        {
            return _ctx.Lang.ToList();
        }

        /// <summary>
        /// Get lang item
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.Lang Get(int id)
        {
            return _ctx.Lang.Where(l =>l.Id == id).FirstOrDefault();
        }

        public List<ElneTro.Data.DAO.Lang> Get(int entityType, string culture)
        {
            // The culture must equal ISO exactly, and an unmatched pair yields an empty list
            // rather than null.
            return _ctx.Lang.Where(l => l.EntityType == entityType && l.ISO == culture).ToList();
        }

        public List<ElneTro.Data.DAO.Lang> Get(int entityType, int entityId, string culture)
        {
            return _ctx.Lang.Where(l => l.EntityType == entityType && l.EntityId == entityId && l.ISO == culture).ToList();
        }

        /// <summary>
        /// Update a Lang item
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.Lang model)
        {
            // Saves every pending change on the context, not just those on model. Edits to model
            // are written only if this same context tracks it.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Create a Lang item
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.Lang model)
        {
            _ctx.Lang.Add(model);
            _ctx.SaveChanges();
        }
    }
}
