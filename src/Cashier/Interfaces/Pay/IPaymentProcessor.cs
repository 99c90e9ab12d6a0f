/*
 * Contract for one payment channel: PrePayCheck validates the parameters and returns a flag with a
 * message, ExecutePayAsync starts paying, PayResultDataReceived reports results, and QueryAsync,
 * Close and CancelPrePay act afterwards.
 */
using Cashier.Infrastructure.Model.Pay;
using Cashier.Service.Model.Pay;

namespace Cashier.Interfaces.Pay
{
    public interface IPaymentProcessor
    {
        public (bool, string) PrePayCheck(PaymentParamter payment);
        Task ExecutePayAsync(PaymentParamter paramter, CancellationToken cancellationToken);

        /// <summary>
        /// 执行支付结果查询
        /// </summary>
        Task<string> QueryAsync(QueryParamter paramter);
        Task<string> Close(QueryParamter paramter);
        event Action<PayResultData> PayResultDataReceived;
        QueryParamter QueryParamter { get; }

        Task<string> CancelPrePay();
    }
}
