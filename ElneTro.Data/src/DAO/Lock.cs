/*
 * Entity for a named lock storing a key, value, creation time and lifetime as a double.
 */
using System;

namespace ElneTro.Data.DAO
{
    public class Lock
    {
        public int Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public double LifeTime { get; set; }
    }
}
