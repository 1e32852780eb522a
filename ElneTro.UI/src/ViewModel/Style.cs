/*
 * Settings holder for an element's layout: sizes, margin and padding as strings, font size, a
 * quantity control position number and an optional hidden flag.
 */
namespace ElneTro.UI.ViewModel
{
    public class Style
    {
        public int Width { get; set; }
        public int WidthContainer { get; set; }
        public int Height { get; set; }
        public string Margin { get; set; }
        public string Padding { get; set; }
        public int FontSize { get; set; }
        public int QuantityControlPosition { get; set; }
        public bool? Hidden { get; set; }
    }
}
