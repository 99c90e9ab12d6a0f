/*
 * Enumerates peripheral kinds; None is -1, IDataTransport.Open's default, and the others count
 * from 0.
 */
namespace Cashier.Device.Transport.Peripheral;

/// <summary>
/// 外设类型
/// </summary>
public enum PeripheralType
{
    None = -1,
    ReceiptPrinter = 0,
    LabelPrinter = 1,
    PricingScale = 2,
    BarcodeScale = 3,
    CardReader = 4,
    CustomerShow = 5,
    ThridPay = 6,
}
