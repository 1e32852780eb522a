namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// The kiosk screen's shared choices; ConsumptionChoice is "onspot", "takeaway" or "booking".
    /// </summary>
    public static class FrontParam
    {
        public static string ConsumptionChoice { get; set; }
    }
}
