/*
 * Maps a PayTypeEnums value to the IPaymentProcessor that handles that payment type.
 */
using Cashier.Infrastructure.Enums;
using Cashier.Interfaces.Pay;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// 支付工厂
    /// </summary>
    public interface IPayProcessorFactory
    {
        IPaymentProcessor CreatePayProcessor(PayTypeEnums payType);
    }
}
