/*
 * Single switch for barcode scale support; false when unset.
 */
namespace Cashier.Model.Sys.BarcodeScale;

public class BarcodeScaleSetting
{
    public bool Enabled { get; set; }
}
