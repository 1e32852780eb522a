using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Record locks stored as Key/Value pairs; Key names the kind of record and Value identifies
    /// it.
    /// </summary>
    public class Lock : ILock
    {
        private readonly DatabaseContext _ctx;

        /// <summary>
        /// Lock constructor
        /// </summary>
        /// <param name="context"></param>
        public Lock(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get ElneTro.Data.DAO.Lock from key,value
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public ElneTro.Data.DAO.Lock Get(string type, string value)
        {
            // Returns null when no lock matches.
            return _ctx.Lock.Where(l => l.Key == type && l.Value == value).FirstOrDefault();
        }

        /// <summary>
        /// Delete ElneTro.Data.DAO.Lock from key,value
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public void Delete(string type, string value)
        {
            // Remove throws when no matching lock exists, so deleting an absent lock fails rather
            // than doing nothing.
            _ctx.Lock.Remove(Get(type, value));
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Create Lock entity
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.Lock model)
        {
            _ctx.Lock.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update Lock entity
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.Lock model)
        {
            // Persists only changes already tracked; the model is not attached.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Reset locks entity
        /// </summary>
        public void Reset()
        {
            // Rows with a null Key are kept; every other lock is cleared.
            _ctx.Lock.RemoveRange(_ctx.Lock.Where(x => x.Key != null).ToList());
            _ctx.SaveChanges();
        }
    }
}
