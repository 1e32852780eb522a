/*
 * Reads and writes key-value settings through a shared DatabaseContext, where Key picks the
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Params : IParams
    {
        private readonly DatabaseContext _ctx;

        public Params(DatabaseContext context)
        {
            _ctx = context;
        }

        public List<DAO.Params> Get() { return _ctx.Params.ToList(); }

        public DAO.Params Get(string key) { return _ctx.Params.Where(x => x.Key == key).FirstOrDefault(); }

        /// <summary>
        /// Matches all keys in one query, so keys with no row are absent from the result and an
        /// empty array gives an empty list.
        /// </summary>
        public List<DAO.Params> Get(string[] keys) { return _ctx.Params.Where(x => keys.Contains(x.Key)).ToList(); }

        public void Update(List<DAO.Params> models) { _ctx.SaveChanges(); }
        public void Update(DAO.Params model)
        {
            // Attaching the model and marking it Modified lets a detached instance be saved, and
            // every column is written, not only the changed ones.
            _ctx.Params.Attach(model);
            _ctx.Entry(model).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            _ctx.SaveChanges();
        }
        public void Create(DAO.Params model)
        {
            try
            {
                if (!_ctx.Params.Any(x => x.Key == model.Key))
                {
                    _ctx.Params.Add(model);
                    _ctx.SaveChanges();
                }
            }
            catch (Exception) { if (!_ctx.Params.Any(x => x.Key == model.Key)) throw; }
        }
    }
}
