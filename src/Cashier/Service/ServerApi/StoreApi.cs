/*
 * Fetches the current store's payment QR code binding from the core service. GetShopCodeByStoreId
 * posts an empty parameter map with headers from RequestBuilder, parses the reply as
 * QueryQrcodeBind and returns its ActualData. Error replies and exceptions are logged and give
 * null.
 */
using Cashier.Common.Config;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Printer.Main.Models.Http.Template.Response;
using NLog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;


namespace Cashier.Service.ServerApi
{
    public class StoreApi
    {

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 获取门店的收款码信息
        /// </summary>
        /// <returns></returns>
        public async Task<QrcodeBind> GetShopCodeByStoreId()
        {
            try
            {


                var url = UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "/open/store/getStoreQrcodeInfo");
                // Sends an empty body; headers come from RequestBuilder.
                var (content, headers) = RequestBuilder.BuildRequest(new Dictionary<string, object>(), "100");
                var result = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, content, headers);
                var reqResult=result.GetObject<QueryQrcodeBind>();
                // Callers get null both for an unsuccessful reply and for an exception caught
                // below, so the two cases look the same to them.
                if (!reqResult.Success)
                {
                    _logger.Error("同步门店二维码错误", result);
                    return null;
                }

                return reqResult.ActualData;
            }
            catch (Exception e)
            {
                _logger.Error("【打印】同步门店二维码异常", e);
            }

            return null;
        }
    }
}
