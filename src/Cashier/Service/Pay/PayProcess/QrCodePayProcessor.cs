/*
 * Pay processor whose pay step sends nothing and returns an empty string, and whose pre-pay check
 * refuses while the shared PayConfig singleton reports a payment in progress.
 */
using Cashier.Infrastructure;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Model.Pay;
using Cashier.Interfaces.Pay;
using System.Threading.Tasks;

namespace Cashier.Service.Pay.PayProcess
{
    public class QrCodePayProcessor : AbstractPayProcessor
    {
        public QrCodePayProcessor(IPayament payament) : base(PayTypeEnums.QrCodePay, payament)
        {
        }

        /// <summary>
        /// 执行支付
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public override async Task<string> ExecutePayCore(PaymentParamter paramter)
        {
            return string.Empty;
        }

        public override (bool, string) PrePayCheck(PaymentParamter payment)
        {
            // Returns false with a message while PayConfig.Instance.IsPay is set, so a caller
            // honouring the check starts no second payment until that flag clears.
            if (Singleton.PayConfig.Instance.IsPay)
            {
                return (false, "正在支付中,请稍后再试");
            }
            return (true, string.Empty);
        }
    }
}
