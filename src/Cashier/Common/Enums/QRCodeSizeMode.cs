/*
 * QR code sizes by position: Default 0, Small 1, Big 2.
 */
namespace Cashier.Common.Enums;

public enum QRCodeSizeMode
{
    Default,
    Small,
    Big
}
