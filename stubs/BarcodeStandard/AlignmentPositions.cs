// Stand-in for BarcodeLib (package BarcodeLib, namespace BarcodeStandard): only the members this program uses; the bars come from ZXing.Net, the image from SkiaSharp.
namespace BarcodeStandard
{
    /// <summary>Where the bars sit when the image is wider than they are.</summary>
    public enum AlignmentPositions
    {
        Center,
        Left,
        Right
    }
}
