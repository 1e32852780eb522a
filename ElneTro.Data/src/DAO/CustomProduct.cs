/*
 * Join entity pairing a Product with a Custom option; the ForeignKey attributes bind Product_Id
 * and Custom_Id to their navigation properties.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class CustomProduct
    {
        public int Product_Id { get; set; }
        [ForeignKey("Product_Id")]
        public virtual Product Product { get; set; }

        public int Custom_Id { get; set; }
        [ForeignKey("Custom_Id")]
        public virtual Custom Custom { get; set; }
    }
}
