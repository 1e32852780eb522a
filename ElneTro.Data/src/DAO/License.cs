/*
 * Entity for a license keyed by its Reference string, with a state, validity dates, a secure key,
 * last connection time and optional activation failure count.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ElneTro.Data.DAO
{
    public class License
    {
        [Key]
        public string Reference { get; set; }
        public int State { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        public string SecureKey { get; set; }
        public DateTime DateLastConnection { get; set; }
        public int? ActivationFail { get; set; }
    }
}
