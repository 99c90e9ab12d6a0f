namespace Cashier.Common.Enums;

/// <summary>
/// 收据打印用途
/// </summary>
public enum ReceiptPrinterUsage
{
    /// <summary>
    /// CustomerReceipt is 0, so it is the usage of an unset field.
    /// </summary>
    CustomerReceipt,
    KitchenToDo
}
