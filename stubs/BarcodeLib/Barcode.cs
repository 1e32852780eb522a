/*
 * Stand-in for the BarcodeLib package (not served here), with the one member that the DRIVER
 * printer (PrinterGraphic) calls: Barcode.Encode draws a barcode as a System.Drawing image.
 * ZXing.Net encodes the symbol and renders its pixels in the two colours asked for; they are
 * copied into a 32-bit bitmap. Only CODE128 is there, the one type the program asks for.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace BarcodeLib
{
    public enum TYPE
    {
        CODE128
    }

    public class Barcode
    {
        /// <summary>
        /// The image is width x height pixels, or wider when the data needs more modules.
        /// </summary>
        public Image Encode(TYPE type, string data, Color foreColor, Color backColor, int width, int height)
        {
            var writer = new BarcodeWriterPixelData
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Width = width, Height = height, PureBarcode = true },
                Renderer = new PixelDataRenderer
                {
                    Foreground = new PixelDataRenderer.Color(foreColor.ToArgb()),
                    Background = new PixelDataRenderer.Color(backColor.ToArgb())
                }
            };
            PixelData pixels = writer.Write(data);

            // Both hold 32-bit pixels as B, G, R, A bytes, row after row.
            var bitmap = new Bitmap(pixels.Width, pixels.Height, PixelFormat.Format32bppArgb);
            BitmapData target = bitmap.LockBits(new Rectangle(0, 0, pixels.Width, pixels.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int row = 0; row < pixels.Height; row++)
            {
                Marshal.Copy(pixels.Pixels, row * pixels.Width * 4, target.Scan0 + row * target.Stride, pixels.Width * 4);
            }
            bitmap.UnlockBits(target);
            return bitmap;
        }
    }
}
