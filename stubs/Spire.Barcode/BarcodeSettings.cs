// Stand-in for Spire.Barcode (barcode image generation): only the members this program uses; the bars come from ZXing.Net.
using System.Drawing;
using System.Drawing.Text;

namespace Spire.Barcode
{
    /// <summary>
    /// What to draw. Lengths (X, BarHeight, ImageHeight, margins) are in <see cref="Unit"/> and are
    /// turned into pixels with DpiX/DpiY.
    /// </summary>
    public class BarcodeSettings
    {
        public BarCodeType Type { get; set; } = BarCodeType.Code128;
        public string Data { get; set; }
        /// <summary>Wide to narrow bar ratio; only two-width symbologies use it, so EAN-13 and Code 128 ignore it.</summary>
        public float WideNarrowRatio { get; set; } = 2f;
        /// <summary>Width of one module.</summary>
        public float X { get; set; } = 1f;
        public float DpiX { get; set; } = 96f;
        public float DpiY { get; set; } = 96f;
        public bool ShowText { get; set; } = true;
        public bool ShowTextOnBottom { get; set; } = true;
        public GraphicsUnit Unit { get; set; } = GraphicsUnit.Millimeter;
        public float BarHeight { get; set; } = 15f;
        public float ImageHeight { get; set; }
        /// <summary>Kept for the callers; the image is always as wide as the bars plus the margins.</summary>
        public bool AutoResize { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; } = TextRenderingHint.SystemDefault;
        public float LeftMargin { get; set; } = 5f;
        public float RightMargin { get; set; } = 5f;
    }
}
