/*
 * Manages the values that belong to a Custom entry, found by CustomId, and saves each write at
 * once through a shared DatabaseContext.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class CustomValue : ICustomValue
    {
        private readonly DatabaseContext _ctx;

        public CustomValue(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Returns every value of one Custom entry with no ordering applied, or an empty list when
        /// it has none.
        /// </summary>
        public List<DAO.CustomValue> GetByCustomId(int customId) { return _ctx.CustomValue.Where(cv => cv.CustomId == customId).ToList(); }
        public DAO.CustomValue Get(int id) { return _ctx.CustomValue.Where(cv => cv.Id == id).FirstOrDefault(); }
        public void Create(DAO.CustomValue model)
        {
            _ctx.CustomValue.Add(model);
            _ctx.SaveChanges();
        }
        /// <summary>
        /// Saves tracked changes only, so edit an instance obtained from Get on this context first.
        /// </summary>
        public void Update(DAO.CustomValue model) { _ctx.SaveChanges(); }
        
        public void Delete(int id) {
            _ctx.CustomValue.Remove(Get(id));
            _ctx.SaveChanges();
        }
    }
}
