/*
 * Maps a PayTypeEnums value to a new processor, handing each one the same injected IPayament; any
 * value without a case throws ArgumentOutOfRangeException.
 */
using System;
using System.Net.Http;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Model.Pay;
using Cashier.Interfaces.Pay;
using Cashier.Service.Interface;
using Cashier.Service.Model.Pay;
using Newtonsoft.Json;

namespace Cashier.Service.Pay.PayProcess
{
    public class PayProcessorFactory : IPayProcessorFactory
    {
        private readonly IPayament _payament;
        
        public PayProcessorFactory(IPayament payament)
        {
            this._payament = payament;
        }
        
        /// <summary>
        /// Every call constructs a new instance, so state a processor caches, such as the pay
        /// parameter kept by N7PaymentProcessor and SchoolPaymentProcessor, lives only in the
        /// instance returned here; the caller must reuse that instance for its later query or
        /// cancel.
        /// </summary>
        public IPaymentProcessor CreatePayProcessor(PayTypeEnums payType)
        {
            switch (payType)
            {
                case PayTypeEnums.BarCodePay:

                    return new BarCodePayProcessor(_payament);
                case PayTypeEnums.QrCodePay:
                    return new QrCodePayProcessor(_payament);
                case PayTypeEnums.N7Pay:
                    return new N7PaymentProcessor(_payament);
                case PayTypeEnums.SchoolPay:
                    return new SchoolPaymentProcessor(_payament);
                case PayTypeEnums.AggregatePay:
                    return new AggregatePayProcessor(_payament);
                default:
                    throw new ArgumentOutOfRangeException(nameof(payType));
            }
        }
    }
}
