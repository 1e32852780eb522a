namespace ElneTro.UI.View.Display
{
    /// <summary>
    /// Size of one screen area of a display, in device-independent pixels.
    /// </summary>
    public class Item
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
