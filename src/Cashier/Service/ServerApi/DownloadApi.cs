/*
 * Fetches paged data from the server. Both methods build the same page-and-sync-time query
 * parameters through ApiRequester and issue a GET whose reply is read as an ApiPagedResponse<T>.
 * DownloadProducts uses a fixed product list path, while IncrementalDownload takes its path from
 * the attribute it is given, so one method serves any data kind.
 */
using Cashier.Model;
using Cashier.Service.Http;
using NLog;
using System;
using System.Collections.Generic;
using Cashier.Common.Extens;
using Cashier.Infrastructure.Attr;

namespace Cashier.Service.ServerApi
{
    public class DownloadApi
    {
        /// <summary>
        /// 分页下载商品
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pageIndex"></param>
        /// <param name="lastSync"></param>
        /// <returns></returns>
        public ApiPagedResponse<T> DownloadProducts<T>(int pageIndex, DateTime lastSync)
        {
            IDictionary<string, string> parms = ApiRequester.GetDownloadRequestParam(pageIndex, lastSync);
            return ApiRequester.Get<ApiPagedResponse<T>>("product/incremental/download/list", parms);
        }

        /// <summary>
        /// 增量下载
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pageIndex"></param>
        /// <param name="lastSync"></param>
        /// <returns></returns>
        public ApiPagedResponse<T> IncrementalDownload<T>(int pageIndex, DateTime lastSync, DownloadDataMetaAttribute downloadAtribute)
        {
            IDictionary<string, string> parms = ApiRequester.GetDownloadRequestParam(pageIndex, lastSync);
            // downloadAtribute must not be null. Its ApiPath chooses the endpoint, so the caller
            // decides what kind of data the page holds.
            return ApiRequester.Get<ApiPagedResponse<T>>(downloadAtribute.ApiPath, parms);
        }
    }
}
