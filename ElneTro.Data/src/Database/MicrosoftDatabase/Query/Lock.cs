/*
 * Keeps lock rows identified by a Key and Value pair through a shared DatabaseContext, and Get
 * matches its type argument against Key.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Lock : ILock
    {
        private readonly DatabaseContext _ctx;

        public Lock(DatabaseContext context)
        {
            _ctx = context;
        }

        public DAO.Lock Get(string type, string value)
        {
            return _ctx.Lock.Where(l => l.Key == type && l.Value == value).FirstOrDefault();
        }
        /// <summary>
        /// Fetches the row by the same Key and Value pair as Get before removing it.
        /// </summary>
        public void Delete(string type, string value) {
            _ctx.Lock.Remove(Get(type, value));
            _ctx.SaveChanges();
        }       
        public void Create(DAO.Lock model)
        {
            _ctx.Lock.Add(model);
            _ctx.SaveChanges();
        }
        public void Update(DAO.Lock model) {
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Removes every lock whose Key is not null in one SaveChanges, and rows with a null Key
        /// stay.
        /// </summary>
        public void Reset() {
            _ctx.Lock.RemoveRange(_ctx.Lock.Where(x => x.Key != null).ToList());
            _ctx.SaveChanges();
        }
    }
}
