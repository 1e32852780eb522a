namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// One entry of a menu step's JSON conditions: Type "productQuantity" or "stepQuantity", Menu
    /// the step it looks at, ProductReference the product counted, Value the quantity asked.
    /// </summary>
    public class MenuCondition
    {
        public int Menu { get; set; }
        public string Type { get; set; }
        public string ProductReference { get; set; }
        public string Value { get; set; }
    }
}
