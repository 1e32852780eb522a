/*
 * Key-value settings entity keyed by its Key string, with a description.
 */
using System.ComponentModel.DataAnnotations;

namespace ElneTro.Data.DAO
{
    public class Params
    {
        [Key]
        public string Key { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
