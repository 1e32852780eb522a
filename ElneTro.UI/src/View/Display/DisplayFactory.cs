namespace ElneTro.UI.View.Display
{
    /// <summary>
    /// Maps DISPLAY_MODE_FRONT to its display: "2" is the landscape screen, any other value the
    /// portrait one (the settings' default "1"), as the maintenance images are chosen.
    /// </summary>
    public static class DisplayFactory
    {
        public static IDisplay Get(short displayMode)
        {
            return displayMode == 2 ? new LandscapeDisplay() : new PortraitDisplay();
        }
    }
}
