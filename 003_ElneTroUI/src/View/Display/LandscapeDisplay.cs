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
            Window = new Item { Width = 1920, Height = 1080 };
            Header = new Item { Width = 1920, Height = 120 };
            Category = new Item { Width = 300, Height = 960 };
            Cart = new Item { Width = 420, Height = 960 };
            // Content is the width right of the cart, menu included; ProductContent leaves the menu out.
            Content = new Item { Width = 1500, Height = 960 };
            ProductContent = new Item { Width = 1200, Height = 960 };
            PageContainer = new Item { Width = 1200, Height = 860 };
            ProductPageContainer = new Item { Width = 1200, Height = 860 };
            CompositionScroll = new Item { Width = 1200, Height = 720 };
        }
    }
}
