/*
 * Reads and adds allergen rows through a shared DatabaseContext, and Create skips any model whose
 * Name already exists.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Allergen : IAllergen
    {
        private readonly DatabaseContext _ctx;
        public Allergen(DatabaseContext context)
        {
            _ctx = context;
        }


        // CRUD

        public void Create(DAO.Allergen model)
        {
            // The name check runs in the database before the insert, so a second allergen with the
            // same Name is dropped and the caller gets no signal.
            if (!_ctx.Allergen.Any(x => x.Name == model.Name))
            {
                _ctx.Allergen.Add(model);
                _ctx.SaveChanges();
            }           
        }

        public DAO.Allergen Get(int id)
        {
            return _ctx.Allergen.Where(p => p.Id == id).FirstOrDefault();
        }

        public List<DAO.Allergen> GetAll() { return _ctx.Allergen.ToList(); }

    }
}
