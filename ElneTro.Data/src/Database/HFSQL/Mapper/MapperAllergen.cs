using System;
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperAllergen
    {
        /// <summary>
        /// Converts one dynamic row into an Allergen. The id goes through Convert.ToInt32, so a
        /// value outside the Int32 range throws an OverflowException.
        /// </summary>
        public static Allergen Map(dynamic model)
        {
            return new Allergen()
            {
                Id = Convert.ToInt32(model.id),
                Color = (string)model.color,
                Name = (string)model.name
            };
        }

        public static List<Allergen> MapList(List<dynamic> value)
        {
            List<Allergen> allergens = new List<Allergen>();
            // Output order follows the input list. A null list throws here rather than giving an
            // empty result.
            foreach (var val in value)
            {
                Allergen allergen = MapperAllergen.Map(val);
                allergens.Add(allergen);
            }
            return allergens;
        }
    }
}
