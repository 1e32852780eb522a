/*
 * Entity linking a product to another product, bound through LinkedId to Link, with an optional
 * Required value.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class LinkedProduct
    {
        public int ProductId { get; set; }
        public int LinkedId { get; set; }
        [ForeignKey("LinkedId")]
        public virtual Product Link { get; set; }
        public int? Required { get; set; }
    }
}
