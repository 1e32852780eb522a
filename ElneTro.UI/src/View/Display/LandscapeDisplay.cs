namespace ElneTro.UI.View.Display
{
    /// <summary>
    /// The wide kiosk screen, 1920 × 1080 (DISPLAY_MODE_FRONT "2"): a header, then the left
    /// menu, the page and the cart side by side.
    /// </summary>
    public class LandscapeDisplay : ADisplay
    {
        public LandscapeDisplay()
        {
            SizeType = WindowType.Landscape;
            // Content is the width right of the cart, menu included; ProductContent leaves the menu out.
            Content = new Item { Width = 1500, Height = 960 };
            ProductContent = new Item { Width = 1200, Height = 960 };
            PageContainer = new Item { Width = 1200, Height = 860 };
            ProductPageContainer = new Item { Width = 1200, Height = 860 };
            CompositionScroll = new Item { Width = 1200, Height = 720 };
        }
    }
}
