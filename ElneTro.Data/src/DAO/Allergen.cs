/*
 * Entity for an allergen with a display color, linked to products through ProductAllergen join
 * rows.
 */
using System.Collections.Generic;

namespace ElneTro.Data.DAO
{
    public class Allergen
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public virtual ICollection<ProductAllergen> ProductAllergenList { get; set; }
    }
}
