// Stand-in for BarcodeLib (package BarcodeLib, namespace BarcodeStandard): only the members this program uses; the bars come from ZXing.Net, the image from SkiaSharp.
namespace BarcodeStandard
{
    /// <summary>Symbologies the program asks for.</summary>
    public enum Type
    {
        Code128
    }
}
