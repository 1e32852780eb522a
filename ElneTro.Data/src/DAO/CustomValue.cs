/*
 * Entity for one selectable value of a Custom option with an optional extra price; ForeignKey
 * binds CustomId to the owning Custom.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class CustomValue
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal? PriceExtra { get;set; }
        public int CustomId { get; set; }
        [ForeignKey("CustomId")]
        public virtual Custom Custom { get; set; }
    }
}
