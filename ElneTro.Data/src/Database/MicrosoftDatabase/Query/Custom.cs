/*
 * Lists, creates, updates and deletes Custom rows through a shared DatabaseContext, saving after
 * each write.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Custom : ICustom
    {
        private readonly DatabaseContext _ctx;

        public Custom(DatabaseContext context)
        {
            _ctx = context;
        }

        public List<DAO.Custom> Get()      { return _ctx.Custom.ToList(); }
        public DAO.Custom Get(int id)      { return _ctx.Custom.Where(c => c.Id == id).FirstOrDefault(); }                
        public void Create(DAO.Custom model) {
            _ctx.Custom.Add(model);
            _ctx.SaveChanges();
        }
        /// <summary>
        /// Loads the row by id first because Remove needs the entity instance, then saves.
        /// </summary>
        public void Delete(int id) {
            _ctx.Custom.Remove(Get(id));
            _ctx.SaveChanges();
        }
        /// <summary>
        /// Writes the changes the context already tracks, so the model must have been loaded
        /// through this same context.
        /// </summary>
        public void Update(DAO.Custom model) { _ctx.SaveChanges(); }
        
    }
}
