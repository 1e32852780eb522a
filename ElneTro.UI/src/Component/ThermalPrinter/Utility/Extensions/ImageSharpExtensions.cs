/*
 * Turns an RGBA image into packed one-bit pixels for a printer. The public method changes the
 * caller's image in place: it optionally shrinks the image, then whitens the background, converts
 * to grayscale and applies Stucki dithering, and for non-raster output rotates and flips it. The
 * private overload then packs each row, with a set bit meaning black.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Advanced;
using SixLabors.ImageSharp.Processing;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Extensions
{
    public static class ImageSharpExtensions
    {
        public static byte[] ToSingleBitPixelByteArray(this Image<SixLabors.ImageSharp.PixelFormats.Rgba32> image, bool rasterFormat = true, int? maxWidth = null, int? maxHeight = null, float threshold = 0.5f)
        {
            image.Mutate(img =>
            {
                // Max mode keeps the aspect ratio inside the box, and a missing bound becomes
                // int.MaxValue. For example, 1000x500 with only maxWidth 576 becomes 576x288.
                if (maxWidth.HasValue || maxHeight.HasValue)
                    img.Resize(new ResizeOptions()
                    {
                        Mode = ResizeMode.Max,
                        Size = new Size(maxWidth ?? int.MaxValue, maxHeight ?? int.MaxValue)
                    });
                // Transparent areas become white before dithering, so they print blank.
                img.BackgroundColor(Color.White);
                img.Grayscale().BinaryDither(SixLabors.ImageSharp.Processing.KnownDitherings.Stucki);

                // Image is already rotated 90 degrees. We need to counter this by rotating the image 90 degrees and then flipping it. 
                // Apparently the printer interprets data in this way.
                if (!rasterFormat)
                {
                    img.Rotate(RotateMode.Rotate90).Flip(FlipMode.Horizontal);
                }
            });
            return image.ToSingleBitPixelByteArray();
        }

        private static byte[] ToSingleBitPixelByteArray(this Image<SixLabors.ImageSharp.PixelFormats.Rgba32> image)
        {
            // Rows are padded to whole bytes: a width of 10 gives (17 & ~7)/8 = 2 bytes, and 576
            // gives 72.
            var bytesPerRow = ((image.Width + 7) & ~7) / 8;
            var byteArray = new byte[bytesPerRow * image.Height];
            for (var i = 0; i < image.Height; i++)
            {
                var row = image.DangerousGetPixelRowMemory(i).Span;
                var offset = (i * bytesPerRow);
                for (var j = 0; j < row.Length; j++)
                {
                    if (row[j].IsBlack())
                    {
                        // The most significant bit comes first: pixel 0 sets 0x80 of byte 0, and
                        // pixel 9 sets 0x40 of byte 1.
                        byteArray[offset + (j / 8)] |= (byte)(0x80 >> (j % 8));
                    }
                }
            }
            return byteArray;
        }

        private static bool IsBlack(this SixLabors.ImageSharp.PixelFormats.Rgba32 rgba)
        {
            // Only exact 0,0,0 counts as black, and alpha is ignored.
            return (rgba.R == 0 && rgba.G == 0 && rgba.B == 0);
        }
    }
}
