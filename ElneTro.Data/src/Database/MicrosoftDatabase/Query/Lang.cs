/*
 * Looks up and saves localized text rows through a shared DatabaseContext, where each row is tied
 * to an entity type, an entity id and an ISO culture code.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Lang : ILang
    {
        private readonly DatabaseContext _ctx;

        public Lang(DatabaseContext context)
        {
            _ctx = context;
        }

        public List<DAO.Lang> Get() { return _ctx.Lang.ToList(); }
        public DAO.Lang Get(int id) { return _ctx.Lang.Where(l => l.Id == id).FirstOrDefault(); }
        /// <summary>
        /// Gets all rows of one entity type in one culture across every entity id; for example,
        /// type 2 with "fr" returns each matching row whatever its EntityId.
        /// </summary>
        public List<DAO.Lang> Get(int entityType, string culture) {
            return _ctx.Lang.Where(l => l.EntityType == entityType && l.ISO == culture).ToList();
        }
        public List<DAO.Lang> Get(int entityType, int entityId, string culture)
        {
            return _ctx.Lang.Where(l => l.EntityType == entityType && l.EntityId == entityId && l.ISO == culture).ToList();
        }
        public void Update(DAO.Lang model) { _ctx.SaveChanges(); }
        
        public void Create(DAO.Lang model) {
            _ctx.Lang.Add(model);
            _ctx.SaveChanges();
        }
    }
}
