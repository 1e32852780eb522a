namespace ElneTro.UI.ViewModel
{
    public enum DiscountType
    {
        Money
    }

    /// <summary>
    /// A loyalty discount; Cart reads Value as a percentage (10 for 10 %).
    /// </summary>
    public class Discount
    {
        public string Name { get; set; }
        public DiscountType Type { get; set; }
        public decimal Value { get; set; }
    }
}
