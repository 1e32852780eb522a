/*
 * Entity keyed by Id through the Key attribute, storing an update timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ElneTro.Data.DAO
{

    public class DatabaseHistory
    {
        [Key]
        public int Id { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
