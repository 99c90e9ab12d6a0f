/*
 * Scale device kinds with explicit values: AioScale = 0 and PricingScale = 1.
 */
namespace Cashier.Model.Enums;

public enum ScaleDeviceType
{
    AioScale = 0,
    PricingScale = 1,
}
