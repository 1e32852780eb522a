/*
 * Reads allergens from the BorneAllergen table and maps the rows into DAO objects through
 * MapperAllergen; creating allergens is not supported. Every query goes through the
 * DatabaseContext passed to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Allergen : IAllergen
    {
        private readonly DatabaseContext _ctx;

        public Allergen(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <inheritdoc />
        public void Create(Data.DAO.Allergen model)
        {
            // IAllergen.Create throws NotSupportedException for every model.
            throw new System.NotSupportedException();
        }

        /// <inheritdoc />
        public Data.DAO.Allergen Get(int id)
        {
            string query = $"SELECT * FROM BorneAllergen WHERE Id = {id}";
            // An empty Allergen is prepared first, so Get returns a non-null object even when no
            // row has the given Id.
            Data.DAO.Allergen allergen = new Data.DAO.Allergen();
            dynamic data = _ctx.FirstOrDefault(query);

            if (data != null)
            {
                // Only the first matching row is mapped; the int id is interpolated directly, so
                // the WHERE clause compares numbers.
                allergen = MapperAllergen.Map(data);
            }

            query = $"SELECT * FROM BorneProduct JOIN BorneProductAllergen ON BorneProduct.Id = " +
                    $"BorneProductAllergen.Product_Id WHERE BorneProductAllergen.Allergen_Id = {allergen.Id}";
            _ctx.ToList(query);

            return allergen;
        }

        /// <inheritdoc />
        public List<Data.DAO.Allergen> GetAll()
        {
            string query = $"SELECT * FROM BorneAllergen";
            List<Data.DAO.Allergen> allergens = new List<Data.DAO.Allergen>();
            List<object> data = _ctx.ToList(query);

            // When ToList returns null, the pre-built empty list is returned instead, so callers
            // get an empty list rather than null; ImportData checks its Count to decide whether to
            // seed.
            if (data != null)
            {
                allergens = MapperAllergen.MapList(data);
            }
            
            foreach (Data.DAO.Allergen allergen in allergens) 
            {
                query = $"SELECT * FROM BorneProduct JOIN BorneProductAllergen ON BorneProduct.Id = " +
                        $"BorneProductAllergen.Product_Id WHERE BorneProductAllergen.Allergen_Id = {allergen.Id}";
                _ctx.ToList(query);
            }

            return allergens;
        }
    }
}
