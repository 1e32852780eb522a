/*
 * Stand-in for QRCoder.Xaml's XamlQRCode (the package is not served here; QRCoder itself is): it
 * draws the code's module matrix, quiet zone included, as a vector DrawingImage, dark modules in
 * black on white, each module pixelsPerModule units wide.
 */
using System.Windows;
using System.Windows.Media;

namespace QRCoder.Xaml
{
    public class XamlQRCode
    {
        private readonly QRCodeData _data;

        public XamlQRCode(QRCodeData data)
        {
            _data = data;
        }

        public DrawingImage GetGraphic(int pixelsPerModule)
        {
            var size = _data.ModuleMatrix.Count * pixelsPerModule;
            var modules = new GeometryGroup { FillRule = FillRule.Nonzero };
            for (int y = 0; y < _data.ModuleMatrix.Count; y++)
            {
                for (int x = 0; x < _data.ModuleMatrix[y].Count; x++)
                {
                    if (_data.ModuleMatrix[y][x])
                    {
                        modules.Children.Add(new RectangleGeometry(new Rect(x * pixelsPerModule, y * pixelsPerModule, pixelsPerModule, pixelsPerModule)));
                    }
                }
            }

            var drawing = new DrawingGroup();
            drawing.Children.Add(new GeometryDrawing(Brushes.White, null, new RectangleGeometry(new Rect(0, 0, size, size))));
            drawing.Children.Add(new GeometryDrawing(Brushes.Black, null, modules));
            drawing.Freeze();
            return new DrawingImage(drawing);
        }
    }
}
