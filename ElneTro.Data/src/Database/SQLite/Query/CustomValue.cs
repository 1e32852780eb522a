using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Queries for the values of a Custom option, linked through CustomId.
    /// </summary>
    public class CustomValue : ICustomValue
    {
        private readonly DatabaseContext _ctx;

        public CustomValue(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get CustomValues by CustomId
        /// </summary>
        /// <param name="customId"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.CustomValue> GetByCustomId(int customId)
        {
            // Returns an empty list when the option has no values; no order is applied.
            return _ctx.CustomValue.Where(cv => cv.CustomId == customId).ToList();
        }

        /// <summary>
        /// Get CustomValue Item
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.CustomValue Get(int id)
        {
            // Returns null when the id is unknown.
            return _ctx.CustomValue.Where(cv => cv.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Create entity
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.CustomValue model)
        {
            _ctx.CustomValue.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update entity
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.CustomValue model)
        {
            // Persists only entities already tracked by this context; the model is not attached.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Delete item
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            // Get returns null for an unknown id, and Remove then throws before saving.
            _ctx.CustomValue.Remove(Get(id));
            _ctx.SaveChanges();
        }
    }
}
