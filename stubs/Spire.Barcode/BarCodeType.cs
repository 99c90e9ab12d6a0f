// Stand-in for Spire.Barcode (barcode image generation): only the members this program uses; the bars come from ZXing.Net.
namespace Spire.Barcode
{
    /// <summary>Symbologies the program asks for.</summary>
    public enum BarCodeType
    {
        Code128,
        EAN13
    }
}
