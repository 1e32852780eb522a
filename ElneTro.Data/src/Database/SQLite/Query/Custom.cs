using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Custom option queries; each write saves immediately.
    /// </summary>
    public class Custom : ICustom
    {
        private readonly DatabaseContext _ctx;

        public Custom(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get Custom entity
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Custom> Get()
        {
            return _ctx.Custom.ToList();
        }

        /// <summary>
        /// Get one custom entity
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.Custom Get(int id)
        {
            // Returns null for an unknown id.
            return _ctx.Custom.Where(c => c.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Create a Custom entity
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.Custom model)
        {
            _ctx.Custom.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Delete custom entity
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            // An unknown id gives null to Remove, which throws; values under this Custom are not
            // removed here.
            _ctx.Custom.Remove(Get(id));
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update a Custom entity
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.Custom model)
        {
            // Saves only what the context already tracks; the argument is not attached.
            _ctx.SaveChanges();
        }
    }
}
