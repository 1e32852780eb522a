/*
 * Builds the bytes of one printer command; nothing is sent. The printers splice the results
 * together and write them in one go.
 */
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters.Enums;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Emitters
{
    public interface ICommandEmitter
    {
        byte[] Print(string value);

        byte[] PrintLine(string line);

        byte[] FeedLines(int lineCount);

        byte[] SetStyles(PrintStyle styles);

        byte[] LeftAlign();

        byte[] CenterAlign();

        byte[] RightAlign();

        byte[] FullCut();

        byte[] PrintImage(byte[] image, bool isHiDPI, bool isLegacy, int maxWidth, int color);

        byte[] SetBarcodeHeightInDots(int height);

        byte[] SetBarWidth(BarWidth width);

        byte[] PrintBarcode(BarcodeType type, string barcode, BarcodeCode code);
    }
}
