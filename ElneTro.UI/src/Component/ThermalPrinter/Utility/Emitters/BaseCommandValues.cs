/*
 * The ESC/POS bytes the emitter is built from: the two command prefixes, then the letter that
 * follows a prefix for each command. StyleMode follows ESC for the print mode (bold, double
 * width...) and GS for the character size.
 */
namespace ElneTro.UI.Component.ThermalPrinter.Utility.Emitters
{
    public static class BaseCommandValues
    {
        public static class Cmd
        {
            public static readonly byte ESC = 0x1B;
            public static readonly byte GS = 0x1D;
        }

        public static class Chars
        {
            public static readonly byte LineFeed = 0x0A;
            public static readonly byte StyleMode = 0x21;
            public static readonly byte Align = 0x61;
            public static readonly byte FeedLines = 0x64;
            public static readonly byte PaperCut = 0x56;
            public static readonly byte BarcodeHeight = 0x68;
            public static readonly byte BarWidth = 0x77;
            public static readonly byte PrintBarcode = 0x6B;
            public static readonly byte ImageRaster = 0x76;
        }
    }
}
