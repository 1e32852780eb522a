/*
 * Entity recording one order cart: creation time, reference, payment and consumption details,
 * amount, state, and the cart's content kept as a string.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class Cart
    {
        public int Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public string Reference { get; set; }
        public string PaymentType { get; set; }
        public decimal Amount { get; set; }
        public string ConsumptionType { get; set; }
        public int State { get; set; }
        /// <summary>
        /// The content is mapped to a column of type text instead of the provider's default string
        /// column type.
        /// </summary>
        [Column(TypeName = "text")]
        public string CartContent { get; set; }
        public string PaymentInfo { get; set; }
    }
}
