/*
 * Exposes an Output byte array that only this class can set.
 */
namespace ElneTro.UI.Component.ThermalPrinter.Utility.Printers

{
    public class VirtualPrinter
    {
        public byte[] Output { get; private set; }

    }
}
