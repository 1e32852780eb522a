/*
 * Entity for a product customization option with a type, state and required flag, tied to products
 * through CustomProduct rows and owning its selectable CustomValue entries.
 */
using System.Collections.Generic;

namespace ElneTro.Data.DAO
{
    public class Custom
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public int State { get; set; }
        public bool Required { get; set; }
        public virtual ICollection<CustomProduct> CustomProductList { get; set; }
        public virtual ICollection<CustomValue> CustomValueList { get; set; }
    }
}
