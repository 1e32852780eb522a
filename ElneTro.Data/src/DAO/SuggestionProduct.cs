/*
 * Pairs a product with a suggested product, keyed on the (ProductId, SuggestionId) pair.
 */
namespace ElneTro.Data.DAO
{
    using System.ComponentModel.DataAnnotations.Schema;

    public class SuggestionProduct
    {
        public int ProductId { get; set; }

        public int SuggestionId { get; set; }

        [ForeignKey("SuggestionId")]
        public virtual Product Suggestion { get; set; }
    }
}
