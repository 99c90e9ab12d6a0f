// Stand-in for Spire.Barcode (barcode image generation): only the members this program uses; the bars come from ZXing.Net.
using System.Drawing;
using ZXing.OneD;

namespace Spire.Barcode
{
    /// <summary>Draws the barcode that <see cref="BarcodeSettings"/> describes onto a white bitmap.</summary>
    public class BarCodeGenerator
    {
        private const float TextPointSize = 8f;
        private readonly BarcodeSettings _settings;

        public BarCodeGenerator(BarcodeSettings settings)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        /// <summary>Returns a <see cref="Bitmap"/> with the bars, and the data as text when ShowText is set.</summary>
        public Image GenerateImage()
        {
            var s = _settings;
            if (string.IsNullOrEmpty(s.Data))
                throw new ArgumentException("Barcode data is empty.", nameof(BarcodeSettings.Data));

            bool[] modules = s.Type switch
            {
                BarCodeType.EAN13 => new EAN13Writer().encode(s.Data),
                _ => new Code128Writer().encode(s.Data),
            };

            // A module is a whole number of pixels, so every bar has the same width on paper.
            int modulePx = Math.Max(1, (int)Math.Round(ToPixels(s.X, s.DpiX)));
            int leftPx = Math.Max(0, (int)Math.Round(ToPixels(s.LeftMargin, s.DpiX)));
            int rightPx = Math.Max(0, (int)Math.Round(ToPixels(s.RightMargin, s.DpiX)));
            int barHeightPx = Math.Max(1, (int)Math.Round(ToPixels(s.BarHeight, s.DpiY)));

            int barsWidthPx = modules.Length * modulePx;
            int width = leftPx + barsWidthPx + rightPx;

            using var font = new Font("Arial", TextPointSize, FontStyle.Regular, GraphicsUnit.Point);
            // A point is 1/72 inch, so the text is this many pixels high at DpiY.
            int textHeightPx = s.ShowText ? (int)Math.Ceiling(font.GetHeight(s.DpiY)) : 0;
            int height = Math.Max(barHeightPx + textHeightPx, (int)Math.Round(ToPixels(s.ImageHeight, s.DpiY)));

            var bitmap = new Bitmap(width, height);
            bitmap.SetResolution(s.DpiX, s.DpiY);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.TextRenderingHint = s.TextRenderingHint;

                int barsLeft = leftPx;
                int barsTop = s.ShowText && !s.ShowTextOnBottom ? textHeightPx : 0;
                for (int i = 0; i < modules.Length; i++)
                {
                    if (!modules[i]) continue;
                    int run = 1;
                    while (i + run < modules.Length && modules[i + run]) run++;
                    g.FillRectangle(Brushes.Black, barsLeft + i * modulePx, barsTop, run * modulePx, barHeightPx);
                    i += run - 1;
                }

                if (s.ShowText)
                {
                    int textTop = s.ShowTextOnBottom ? barHeightPx : 0;
                    using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near };
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.DrawString(s.Data, font, Brushes.Black, new RectangleF(0, textTop, width, height - textTop), format);
                }
            }
            return bitmap;
        }

        /// <summary>Length in <see cref="BarcodeSettings.Unit"/> to pixels at the given resolution.</summary>
        private float ToPixels(float value, float dpi)
        {
            return _settings.Unit switch
            {
                GraphicsUnit.Pixel => value,
                GraphicsUnit.World => value,
                GraphicsUnit.Display => value * dpi / 100f,
                GraphicsUnit.Point => value * dpi / 72f,
                GraphicsUnit.Inch => value * dpi,
                GraphicsUnit.Document => value * dpi / 300f,
                GraphicsUnit.Millimeter => value * dpi / 25.4f,
                _ => value,
            };
        }
    }
}
