/*
 * Joins a product to an allergen. The ForeignKey attributes bind each navigation to its explicit
 * underscore-named id column.
 */
namespace ElneTro.Data.DAO
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class ProductAllergen
    {
        public int Product_Id { get; set; }

        [ForeignKey("Product_Id")]
        public virtual Product Product { get; set; }

        public int Allergen_Id { get; set; }

        [ForeignKey("Allergen_Id")]
        public virtual Allergen Allergen { get; set; }
    }
}
