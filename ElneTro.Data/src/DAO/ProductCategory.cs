/*
 * Places a product in a category. DatabaseEntities gives it a composite key of ProductId and
 * CategoryId, so each pair can appear only once, and Position may be null.
 */
namespace ElneTro.Data.DAO
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class ProductCategory
    {
        public int CategoryId { get; set; }

        [ForeignKey("CategoryId")]
        public virtual Category Category { get; set; }

        public int ProductId { get; set; }

        [ForeignKey("ProductId")]
        public virtual Product Product { get; set; }

        public int? Position { get; set; }
    }
}
