using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Key-value settings; Key is treated as unique by Create.
    /// </summary>
    public class Params : IParams
    {
        private readonly DatabaseContext _ctx;

        /// <summary>
        /// Params constructor
        /// </summary>
        /// <param name="context"></param>
        public Params(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get a list of params
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Params> Get()
        {
            return _ctx.Params.ToList();
        }

        /// <summary>
        /// Get a param
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.Params Get(string key)
        {
            return _ctx.Params.Where(x => x.Key == key).FirstOrDefault();
        }

        /// <summary>
        /// Get a list of params
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Params> Get(string[] keys)
        {
            // Translated to an IN over the given keys; keys with no row are simply absent from the
            // result.
            return _ctx.Params.Where(x => keys.Contains(x.Key)).ToList();
        }

        /// <summary>
        /// Update a list params
        /// </summary>
        /// <param name="models"></param>
        public void Update(List<ElneTro.Data.DAO.Params> models)
        {
            // The list itself is unused: only changes to entities already tracked by this context
            // are saved.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update a param
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.Params model)
        {
            // Attach then Modified makes SaveChanges write every column, so a detached model with
            // unset fields overwrites stored values.
            _ctx.Params.Attach(model);
            _ctx.Entry(model).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            _ctx.SaveChanges();
        }
        /// <summary>
        /// Insert a params
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.Params model)
        {
            try
            {
                // An existing key leaves the stored value unchanged; Create never updates.
                if (!_ctx.Params.Any(x => x.Key == model.Key))
                {
                    _ctx.Params.Add(model);
                    _ctx.SaveChanges();
                }
            }
            catch (Exception)
            {
                // Key exist
                if (!_ctx.Params.Any(x => x.Key == model.Key))
                    throw;
            }
        }
    }
}
