/*
 * Pairs a product Id with a grouped product; the Product navigation follows GroupedProductId, not
 * ProductId.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class GroupedProduct
    {
        public int ProductId { get; set; }
        public int GroupedProductId { get; set; }
        [ForeignKey("GroupedProductId")]
        public virtual Product Product { get; set; }
    }
}
