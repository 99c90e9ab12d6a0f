/*
 * Sends a signed pre-pay request to the middleware, then queries or cancels that same payment
 * using the parameter cached from the pay call. ExecutePayCore stores its PaymentParamter in
 * _paramter and posts to /open/middleware/sendprepay. QueryAsync posts to /open/middleware/query
 * and rewrites the returned pay_trace and pay_time from that cache. CancelPrePay builds its whole
 * request from the cache and posts to /open/middleware/cancel. ExecutePayCore must therefore run
 * first on the same instance. Every request is a string dictionary with key_sign added last, sent
 * as JSON by POST.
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
    public class N7PaymentProcessor : AbstractPayProcessor
    {
        /// <summary>
        /// 当前缓存的支付参数
        /// </summary>
        private PaymentParamter _paramter;

        public N7PaymentProcessor(IPayament payament) : base(Infrastructure.Enums.PayTypeEnums.N7Pay, payament)
        {
        }

        /// <summary>
        /// 执行支付
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public override async Task<string> ExecutePayCore(PaymentParamter paramter)
        {
            // Cached before sending, so an exception from SendAsync still leaves _paramter set and
            // CancelPrePay can target this trace.
            _paramter = paramter;

            var data = new Dictionary<string, string>()
            {
                { "pay_ver", "200" },
                { "pay_type", "000" },
                { "pay_mode", "1" },
                { "merchant_no", paramter.merchant_no },
                {"send_mode", "1"},
                { "from_terminal_no", paramter.terminal_no },
                { "to_terminal_no", paramter.n7TerminalId },
                { "terminal_trace", paramter.terminal_trace },
                { "terminal_time", paramter.terminal_time },
                { "total_fee", paramter.total_fee },
                { "repeated_trace", "1" },
            };
            
            // A null or empty order_body leaves the key out entirely, so it is neither signed nor
            // sent.
            if(!string.IsNullOrEmpty(paramter.order_body))
                data.Add("order_body", paramter.order_body);

            // Added last so KeySign receives every other field; anything added afterwards would be
            // outside what it was given.
            data.Add("key_sign", KeySignUtil.KeySign(data, PosInfo.Token));

            var url = UrlHelper.CreateUrl(paramter.url, "/open/middleware/sendprepay");

            // The response is discarded and the method returns an empty string; only an exception
            // from SendAsync reaches the caller.
            await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, data.ToJson());

            _paramter = paramter;
            return string.Empty;
        }

        public override async Task<string> QueryAsync(QueryParamter paramter)
        {
            // A fresh 32-hex-digit Guid names this query itself, while pay_trace and pay_time
            // carry the original payment's trace and time taken from the query parameter.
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
            // A null deserialization result is reported as an empty string rather than JSON.
            if(result == null)
                return string.Empty;

            // Overwritten from the parameter cached by ExecutePayCore, not from the query
            // parameter, so a query on an instance that never paid has no cache to read.
            result.pay_trace = _paramter.terminal_trace;
            result.pay_time = _paramter.terminal_time;
            return result.ToJson();
        }

        /// <summary>
        /// Always succeeds with an empty message, so this processor adds no pre-pay condition.
        /// </summary>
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
