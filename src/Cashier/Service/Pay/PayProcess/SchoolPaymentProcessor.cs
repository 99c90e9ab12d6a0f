/*
 * Pay processor whose pay step sends no request and only caches the PaymentParamter. Querying and
 * cancelling then post signed JSON to /open/middleware/query and /open/middleware/cancel.
 * QueryAsync rewrites the response's pay_trace and pay_time from that cache, and CancelPrePay
 * takes every field from it, so ExecutePayCore must run first on the same instance. The pre-pay
 * check always succeeds.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Infrastructure.Model.Pay;
using Cashier.Interfaces.Pay;
using Cashier.Service.Model.Pay;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Cashier.Common.Extens;
using Cashier.Service.Singleton;

namespace Cashier.Service.Pay.PayProcess
{
    public class SchoolPaymentProcessor : AbstractPayProcessor
    {
        /// <summary>
        /// 当前缓存的支付参数
        /// </summary>
        private PaymentParamter _paramter;

        public SchoolPaymentProcessor(IPayament payament) : base(Infrastructure.Enums.PayTypeEnums.SchoolPay, payament)
        {
        }

        /// <summary>
        /// 执行支付
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public override async Task<string> ExecutePayCore(PaymentParamter paramter)
        {
            // Nothing is sent here; the payment's trace, time, merchant and url are kept only for
            // later query and cancel calls on this instance.
            _paramter = paramter;
            return string.Empty;
        }

        public override async Task<string> QueryAsync(QueryParamter paramter)
        {
            // A fresh Guid trace names this query request, while pay_trace and pay_time from the
            // query parameter name the payment being looked up.
            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "200" },
                { "pay_type", "000" },
                { "merchant_no", paramter.merchant_no },
                { "terminal_no", paramter.terminal_no },
                { "terminal_trace", Guid.NewGuid().ToString("N") },
                { "terminal_time", DateTime.Now.FormatyyyyMMddHHmmss() },
                { "pay_trace", paramter.terminal_trace },
                { "pay_time", paramter.terminal_time },
            };

            data.Add("key_sign", KeySignUtil.KeySign(data, PosInfo.Token));

            var url = UrlHelper.CreateUrl(paramter.url, "/open/middleware/query");

            var re = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, data.ToJson());

            var result = JsonConvert.DeserializeObject<ResponsePay>(re);
            // An empty string stands for a null deserialization result.
            if(result == null)
                return string.Empty;

            // Replaced with the values cached by ExecutePayCore rather than those in the query
            // parameter.
            result.pay_trace = _paramter.terminal_trace;
            result.pay_time = _paramter.terminal_time;
            return result.ToJson();
        }

        public override (bool,string) PrePayCheck(PaymentParamter payment)
        {
            return (true, "");
        }
        
        public override Task<string> CancelPrePay()
        {
            // Every field, including merchant, terminal and the base url, is read from the cached
            // parameter; the SendAsync task is returned unawaited.
            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "200" },
                { "pay_type", "000" },
                { "merchant_no", _paramter.merchant_no },
                { "terminal_no", _paramter.terminal_no },
                { "terminal_trace", Guid.NewGuid().ToString("N") },
                { "terminal_time", DateTime.Now.FormatyyyyMMddHHmmss() },
                { "pay_trace", _paramter.terminal_trace },
                { "pay_time", _paramter.terminal_time },
            };

            data.Add("key_sign", KeySignUtil.KeySign(data, PosInfo.Token));

            var url = UrlHelper.CreateUrl(_paramter.url, "/open/middleware/cancel");
            
            return MiveDorHttpClient.SendAsync(HttpMethod.Post, url, data.ToJson());
        }

    }
}
