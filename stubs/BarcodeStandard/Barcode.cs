// Stand-in for BarcodeLib (package BarcodeLib, namespace BarcodeStandard): only the members this program uses; the bars come from ZXing.Net, the image from SkiaSharp.
using SkiaSharp;
using ZXing.OneD;

namespace BarcodeStandard
{
    /// <summary>Encodes a value and draws it, with an optional label under the bars, into an image of Width x Height pixels.</summary>
    public class Barcode
    {
        public bool IncludeLabel { get; set; }
        public SKFont LabelFont { get; set; }
        /// <summary>Text shown as the label instead of the encoded value.</summary>
        public string AlternateLabel { get; set; }
        public int Width { get; set; } = 300;
        public int Height { get; set; } = 150;
        public AlignmentPositions Alignment { get; set; } = AlignmentPositions.Center;
        /// <summary>Format the caller means to save the image in; the image itself is returned unencoded.</summary>
        public SKEncodedImageFormat ImageFormat { get; set; } = SKEncodedImageFormat.Png;

        public SKImage Encode(Type type, string stringToEncode)
        {
            if (string.IsNullOrEmpty(stringToEncode))
                throw new ArgumentException("Input data not allowed to be blank.", nameof(stringToEncode));

            bool[] modules = type switch
            {
                Type.Code128 => new Code128Writer().encode(stringToEncode),
                _ => throw new NotSupportedException("Unsupported barcode type: " + type),
            };

            // Every module gets the same whole number of pixels; a value too long for Width widens the image.
            int moduleWidth = Math.Max(1, Width / modules.Length);
            int barsWidth = moduleWidth * modules.Length;
            int width = Math.Max(Width, barsWidth);
            int height = Math.Max(1, Height);

            var label = AlternateLabel ?? stringToEncode;
            SKFont font = IncludeLabel ? (LabelFont ?? new SKFont(SKTypeface.Default, 12)) : null;
            int labelHeight = font == null ? 0 : (int)Math.Ceiling(font.Metrics.Descent - font.Metrics.Ascent);
            int barHeight = Math.Max(1, height - labelHeight);

            int left = Alignment switch
            {
                AlignmentPositions.Left => 0,
                AlignmentPositions.Right => width - barsWidth,
                _ => (width - barsWidth) / 2,
            };

            using var surface = SKSurface.Create(new SKImageInfo(width, Math.Max(height, barHeight + labelHeight)));
            var canvas = surface.Canvas;
            canvas.Clear(SKColors.White);
            using (var bars = new SKPaint { Color = SKColors.Black, IsAntialias = false, Style = SKPaintStyle.Fill })
            {
                for (int i = 0; i < modules.Length; i++)
                {
                    if (!modules[i]) continue;
                    int run = 1;
                    while (i + run < modules.Length && modules[i + run]) run++;
                    canvas.DrawRect(left + i * moduleWidth, 0, run * moduleWidth, barHeight, bars);
                    i += run - 1;
                }
            }

            if (font != null)
            {
                using var text = new SKPaint { Color = SKColors.Black, IsAntialias = true };
                // The label is centred under the bars; its baseline sits one ascent below the bars' bottom.
                canvas.DrawText(label, left + barsWidth / 2f, barHeight - font.Metrics.Ascent, SKTextAlign.Center, font, text);
            }

            return surface.Snapshot();
        }
    }
}
