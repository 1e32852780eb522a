/*
 * One fixed, process-wide base address for the UI, read-only after startup.
 */
namespace ElneTro.UI
{
    public static class AppConfig
    {
        public static readonly string HostPath = "https://kiosk.example/v4/";
    }
}
