namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// A translation of one field (Name) of a catalogue entity (EntityType, EntityId) into the
    /// culture ISO.
    /// </summary>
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
