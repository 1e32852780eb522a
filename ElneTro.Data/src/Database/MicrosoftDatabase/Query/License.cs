/*
 * Reads and changes license rows through a shared DatabaseContext, either by Reference or as the
 * first row found, and can remove one license or all of them.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using Microsoft.EntityFrameworkCore;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class License : ILicense
    {
        private readonly DatabaseContext _ctx;

        public License(DatabaseContext context)
        {
            _ctx = context;
        }

        public DAO.License Get(string reference)
        {
            return _ctx.License.Where(l => l.Reference == reference).FirstOrDefault();
        }
        /// <summary>
        /// With no ordering, the database decides which row comes back when several exist; the
        /// result is null when the table is empty.
        /// </summary>
        public DAO.License Get()
        {
            return _ctx.License.FirstOrDefault();
        }

        public void Update(DAO.License license)
        {
            _ctx.SaveChanges();
        }

        public void UpdateState(DAO.License license)
        {
            // Setting the entry state to Deleted also attaches an untracked license, so
            // SaveChanges removes its row.
            _ctx.Entry(license).State = EntityState.Deleted;
            _ctx.SaveChanges();
        }

        public void Create(DAO.License model)
        {
            _ctx.License.Add(model);
            _ctx.SaveChanges();
        }

        public void Delete(DAO.License model)
        {
            _ctx.License.Remove(model);
            _ctx.SaveChanges();
        }

        public void DeleteAll() {
            _ctx.License.RemoveRange(_ctx.License.ToList());
            _ctx.SaveChanges();
        }
    }
}
