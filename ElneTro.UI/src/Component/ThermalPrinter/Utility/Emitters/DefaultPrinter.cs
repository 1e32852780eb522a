/*
 * The EPSON-style ESC/POS emitter that the printers create: each member returns the bytes of one
 * command. Text goes out in the IBM865 code page, as the printers encode their body text.
 */
using System;
using System.Text;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters.Enums;
using ElneTro.UI.Component.ThermalPrinter.Utility.Extensions;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using static ElneTro.UI.Component.ThermalPrinter.Utility.Emitters.BaseCommandValues;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Emitters
{
    public class DefaultPrinter : ICommandEmitter
    {
        public byte[] Print(string value) => Encoding.GetEncoding("IBM865").GetBytes(value);

        public byte[] PrintLine(string line) => ByteSplicer.Combine(Print(line), new byte[] { Chars.LineFeed });

        /// <summary>
        /// ESC d n prints what is buffered, then feeds n lines.
        /// </summary>
        public byte[] FeedLines(int lineCount) => new byte[] { Cmd.ESC, Chars.FeedLines, (byte)lineCount };

        /// <summary>
        /// ESC ! n, whose bits are the PrintStyle flags: Bold | DoubleWidth gives 0x28.
        /// </summary>
        public byte[] SetStyles(PrintStyle styles) => new byte[] { Cmd.ESC, Chars.StyleMode, (byte)styles };

        public byte[] LeftAlign() => SetAlign(Align.Left);

        public byte[] CenterAlign() => SetAlign(Align.Center);

        public byte[] RightAlign() => SetAlign(Align.Right);

        private static byte[] SetAlign(Align align) => new byte[] { Cmd.ESC, Chars.Align, (byte)align };

        public byte[] FullCut() => new byte[] { Cmd.GS, Chars.PaperCut, 0x00 };

        /// <summary>
        /// GS h n takes at most 255 dots, so a taller request gets the tallest bars.
        /// </summary>
        public byte[] SetBarcodeHeightInDots(int height) => new byte[] { Cmd.GS, Chars.BarcodeHeight, (byte)Math.Min(height, 255) };

        public byte[] SetBarWidth(BarWidth width) => new byte[] { Cmd.GS, Chars.BarWidth, (byte)width };

        /// <summary>
        /// GS k m n d1...dn, m being the type. CODE128 data opens with "{" and the code set, and
        /// a "{" of the data is sent twice, since the printer reads "{" as a code set switch.
        /// </summary>
        public byte[] PrintBarcode(BarcodeType type, string barcode, BarcodeCode code)
        {
            byte[] data = type == BarcodeType.CODE128
                ? ByteSplicer.Combine(new byte[] { (byte)'{', (byte)code }, Print(barcode.Replace("{", "{{")))
                : Print(barcode);
            return ByteSplicer.Combine(new byte[] { Cmd.GS, Chars.PrintBarcode, (byte)type, (byte)data.Length }, data);
        }

        /// <summary>
        /// Prints an image file's bytes as one-bit rows, most significant bit first, after
        /// dithering (ImageSharpExtensions), with the legacy command GS v 0 that the printers ask
        /// for: dot for dot when hi-DPI, otherwise each dot doubled both ways.
        /// </summary>
        public byte[] PrintImage(byte[] image, bool isHiDPI, bool isLegacy, int maxWidth, int color)
        {
            using var bitmap = Image.Load<Rgba32>(image);
            int bytesPerRow = (bitmap.Width + 7) / 8;
            return ByteSplicer.Combine(
                new byte[] { Cmd.GS, Chars.ImageRaster, 0x30, (byte)(isHiDPI ? 0 : 3), (byte)(bytesPerRow % 256), (byte)(bytesPerRow / 256), (byte)(bitmap.Height % 256), (byte)(bitmap.Height / 256) },
                bitmap.ToSingleBitPixelByteArray());
        }
    }
}
