namespace ElneTro.UI.View.Display
{
    /// <summary>
    /// The upright kiosk screen, 1080 × 1920 (DISPLAY_MODE_FRONT "1"): a header, then the left
    /// menu, the page and the cart side by side.
    /// </summary>
    public class PortraitDisplay : ADisplay
    {
        public PortraitDisplay()
        {
            SizeType = WindowType.Portrait;
            // Content is the width right of the cart, menu included; ProductContent leaves the menu out.
            Content = new Item { Width = 780, Height = 1760 };
            ProductContent = new Item { Width = 560, Height = 1760 };
            PageContainer = new Item { Width = 560, Height = 1640 };
            ProductPageContainer = new Item { Width = 560, Height = 1640 };
            CompositionScroll = new Item { Width = 560, Height = 1500 };
        }
    }
}
