/*
 * Pairs a product with a replacement product, keyed on the (ProductId, ReplacementId) pair.
 */
namespace ElneTro.Data.DAO
{
    using System.ComponentModel.DataAnnotations.Schema;

    public class ReplacementProduct
    {
        public int ProductId { get; set; }

        public int ReplacementId { get; set; }

        [ForeignKey("ReplacementId")]
        public virtual Product Replacement { get; set; }
    }
}
