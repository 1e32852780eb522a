using Newtonsoft.Json.Linq;
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    /// <summary>
    /// Rows come in as dynamic objects, so field names are only checked at run time. A renamed
    /// column compiles fine and fails only when the row is read.
    /// </summary>
    public class MapperProductAllergen
    {
        /// <summary>
        /// Mapping Entre la table ProductAllergen SQL Serveur et le model ProductAllergen 
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static DAO.ProductAllergen Map(dynamic model)
        {
            return new DAO.ProductAllergen
            {
                Allergen_Id = Convert.ToInt32(model.allergen_id),
                Product_Id = Convert.ToInt32(model.product_id),
            };
        }

        /// <summary>
        /// Mapping multiple entre la table ProductAllergen SQL Serveur et le model ProductAllergen
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static List<DAO.ProductAllergen> MapList(List<dynamic> value)
        {
            var result = new List<DAO.ProductAllergen>();

            // Output keeps the input order. An empty list gives an empty list, a null list throws,
            // and one bad row stops the whole batch.
            foreach (var item in value)
            {
                var productAllergen = MapperProductAllergen.Map(item);
                result.Add(productAllergen);
            }

            return result;
        }
    }
}
