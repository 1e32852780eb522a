/*
 * Entity holding a translated name and value for one language ISO code, attached to an entity by
 * type and Id.
 */
namespace ElneTro.Data.DAO
{
    public class Lang
    {
        public int Id { get; set; }
        public string ISO { get; set; }
        public int EntityType { get; set; }
        public int EntityId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
