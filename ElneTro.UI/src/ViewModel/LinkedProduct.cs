namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// A product offered after composing another one; Required 1 means it must be taken.
    /// </summary>
    public class LinkedProduct
    {
        public int LinkedId { get; set; }
        public int? Required { get; set; }
    }
}
