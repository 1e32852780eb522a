/*
 * Entity storing a database version string, its update time and an optional new flag.
 */
using System;

namespace ElneTro.Data.DAO
{
    public class DatabaseVersion
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public DateTime UpdatedAt { get; set; }
        public bool? IsNew { get; set; }
    }
}
