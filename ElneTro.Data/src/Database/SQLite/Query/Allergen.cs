/*
 * Reads and writes Allergen rows through the shared DatabaseContext. Create inserts a row only
 * when no row has the same Name, Get finds one row by Id, and GetAll returns the whole table.
 */
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    public class Allergen : IAllergen
    {
        private readonly DatabaseContext _ctx;

        public Allergen(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Create a Allergen item
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.Allergen model)
        {
            // Duplicates are checked by exact Name. If the Name already exists, the call returns
            // without saving or signalling, so the caller cannot tell whether a row was added.
            if (!_ctx.Allergen.Any(x => x.Name == model.Name))
            {
                _ctx.Allergen.Add(model);
                _ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Get Allergen Item
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.Allergen Get(int id)
        {
            // Returns null when no row has the id.
            return _ctx.Allergen.Where(p => p.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Get Allergen List
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Allergen> GetAll()
        {
            return _ctx.Allergen.ToList();
        }
    }
}
