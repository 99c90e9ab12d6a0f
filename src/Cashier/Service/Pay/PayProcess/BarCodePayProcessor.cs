/*
 * Builds a signed barcode-payment request from the payment parameters and posts it to the pay
 * service. PrePayCheck makes the same in-progress and offline checks as the aggregate processor.
 * ExecutePayCore fills the fixed and required fields, adds the optional ones only when they have
 * values, and signs the whole set with the terminal token before sending.
 */
using Cashier.Common.Config;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Model.Pay;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cashier.Service.Pay.PayProcess
{
    /// <summary>
    /// 付款码支付处理器
    /// </summary>
    public class BarCodePayProcessor : AbstractPayProcessor
    {
        public BarCodePayProcessor(Interfaces.Pay.IPayament payament) : base(PayTypeEnums.BarCodePay,payament)
        {
        }
        public override (bool, string) PrePayCheck(PaymentParamter payment)
        {
            if (Singleton.PayConfig.Instance.IsPay)
            {
                return (false, "正在支付中,请稍后再试");
            }
            else if (!Singleton.PayConfig.Instance.IsOnlineMode)
            {
                return (false, "离线模式不允许发起支付");
            }
            return (true, string.Empty);
        }
        public override Task<string> ExecutePayCore(PaymentParamter paramter)
        {
            try
            {
                //如果该参数无值，忽略
                var dict = new Dictionary<string, string>
                {
                    {"pay_ver","201"},
                    {"pay_type","000" },
                    {"service_id","010"}, //被扫支付
                    {"merchant_no",paramter.merchant_no},
                    {"terminal_id",paramter.terminal_no},
                    {"terminal_trace", paramter.terminal_trace },
                    {"terminal_time", paramter.terminal_time },
                    {"auth_no", paramter.auth_no },
                    { "total_fee",paramter.total_fee}
                };
                // Optional fields are added only when non-empty, so an absent field is neither
                // signed nor sent.
                if (!string.IsNullOrEmpty(paramter.operator_id))
                {
                    dict.Add("operator_id", paramter.operator_id);
                }
                if (!string.IsNullOrEmpty(paramter.attach))
                {
                    dict.Add("attach", paramter.attach);
                }
                if (!string.IsNullOrEmpty(paramter.order_body))
                {
                    dict.Add("order_body", paramter.order_body);
                }

                // The signature covers every entry added so far, so it has to be added last; any
                // field added after it would be outside the signature.
                dict.Add("key_sign", KeySignUtil.KeySign(dict, PosInfo.Token));
                string url = UrlHelper.CreateUrl(ApplicationConfig.Pay, "pay/open/barcodepay");
                // The send task is returned without being awaited, so a failure during the request
                // is not caught below. Only errors while building the request are caught.
                return MiveDorHttpClient.SendAsync(HttpMethod.Post, url, dict.ToJson());
            }
            catch(Exception exp)
            {
                // Errors while building the request give an empty string instead of a reply.
                _logger.Error(exp, "付款码支付异常");
                return Task.FromResult(string.Empty);
            }
        }
    }
}
