/*
 * Join entity placing a product in a menu with an extra price, an optional position and optional
 * default, minimum, maximum and extra quantities.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class MenuProduct
    {
        public decimal PriceExtra { get; set; }

        public int? DefaultQuantity { get; set; }

        public int? MaxQuantity { get; set; }

        public int? ExtraQuantity { get; set; }
        public int? MinQuantity { get; set; }

        public int? Position { get; set; }

        public int MenuId { get; set; }
        [ForeignKey("MenuId")]
        public virtual Menu Menu { get; set; }

        public int ProductId { get; set; }
        /// <summary>
        /// The blank line below does not detach the attribute: it still binds ProductId to the
        /// Product navigation.
        /// </summary>
        [ForeignKey("ProductId")]

        public virtual Product Product { get; set; }
    }
}
