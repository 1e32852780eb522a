/*
 * Extends the Entity Framework migration history row with an update timestamp.
 */
using System;
using System.Data.Entity.Migrations.History;

namespace ElneTro.Data.DAO
{
    public sealed class MyHistoryRow : HistoryRow
    {
        public DateTime UpdatedAt { get; set; }
    }
}
