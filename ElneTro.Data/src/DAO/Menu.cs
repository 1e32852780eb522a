/*
 * Entity for one menu section belonging to a product, with a title, position, optional quantity
 * limits, an exclusion flag, a condition stored as JSON text and an optional filter; its
 * MenuProduct rows list the products offered in the section.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class Menu
    {

        public int Id { get; set; }

        public string Title { get; set; }

        public int Position { get; set; }

        public int? MaxQuantity { get; set; }

        public int? MinQuantity { get; set; }

        public int? ExtraQuantity { get; set; }

        public bool? ExcludeFromComposition { get; set; }

        public string JsonCondition { get; set; }

        public int? Filter { get; set; }

        public int ProductId { get; set; }
        [ForeignKey("ProductId")]
        public virtual Product Product { get; set; }

        public virtual List<MenuProduct> MenuProduct { get; set; }
    }
}
