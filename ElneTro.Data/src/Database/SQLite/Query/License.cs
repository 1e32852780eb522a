using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Licence record queries; the table is read as holding a single active row.
    /// </summary>
    public class License: Data.Query.ILicense
    {
        private readonly DatabaseContext _ctx;

        /// <summary>
        /// License constructor
        /// </summary>
        /// <param name="context"></param>
        public License(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get License entity from its reference
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.License Get(string reference)
        {
            // Returns null when no licence has this reference.
            return _ctx.License.Where(l => l.Reference == reference).FirstOrDefault();
        }

        /// <summary>
        /// Get the first License entity
        /// </summary>
        /// <returns></returns>
        public ElneTro.Data.DAO.License Get()
        {
            // No order is applied, so if several rows exist which one comes back is not fixed.
            return _ctx.License.FirstOrDefault();
        }

        /// <summary>
        /// Change License State
        /// </summary>
        /// <param name="license"></param>
        public void Update(ElneTro.Data.DAO.License license)
        {
            // Commits changes the caller made to a tracked licence; the argument is not attached.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Mark the License entity as deleted and save
        /// </summary>
        /// <param name="license"></param>
        public void UpdateState(ElneTro.Data.DAO.License license)
        {
            // Despite the name this deletes the row: marking it Deleted makes SaveChanges issue a
            // DELETE, attaching the entity if it is not tracked.
            _ctx.Entry(license).State = Microsoft.EntityFrameworkCore.EntityState.Deleted;
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Create License entity
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.License model)
        {
            _ctx.License.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Delete license
        /// </summary>
        /// <param name="model"></param>
        public void Delete(ElneTro.Data.DAO.License model)
        {
            _ctx.License.Remove(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Reset Table License
        /// </summary>
        public void DeleteAll()
        {
            // Loads every row and then deletes them one by one in a single SaveChanges.
            _ctx.License.RemoveRange(_ctx.License.ToList());
            _ctx.SaveChanges();
        }
    }
}
