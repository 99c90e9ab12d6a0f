/*
 * Wraps backend API calls so callers get typed responses or an exception. Request turns a relative
 * path into a full backend URL. It puts GET parameters in the query string and sends other
 * methods' data as a JSON or form-encoded body. While logged in it adds token and language
 * headers, then hands everything to HttpRequestUtil.SendRequest. ResolveResponse checks the reply
 * text with CheckResponseApiJson, deserializes it into T, and throws ServiceException unless the
 * code is 200. GetDownloadRequestParam builds the paging and last-sync parameters used for bulk
 * downloads.
 */
using Cashier.Common.Config;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Common.Validation;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Cashier.Service.ServerApi.Model;

namespace Cashier.Service.Http
{
    /// <summary>
    /// API响应处理
    /// </summary>
    public static class ApiRequester
    {
        #region 通用变量

        /// <summary>
        /// KeyToken and Language are the header names Request adds when a user is logged in.
        /// </summary>
        public const string KeyToken = "Authorization";
        public const string Language = "Language";
        public const int CodeSuccess = 200;
        /// <summary>
        /// JSON property that CheckResponseApiJson looks for in the parsed response.
        /// </summary>
        private const string FieldCode = "code";

        /// <summary>
        /// 当前页码
        /// </summary>
        public const string FieldPageNum = "pageNum";

        /// <summary>
        /// 每页条数
        /// </summary>
        public const string FieldPageSize = "pageSize";

        /// <summary>
        /// 下载时使用的每页条数
        /// </summary>
        public const int DownloadPageSize = 2000;

        /// <summary>
        /// 上次同步时间，此参数不设置值将获取全量数据
        /// </summary>
        public const string FieldLastSync = "date";

        #endregion

        #region GET 请求

        /// <summary>
        /// Parameters go on the query string, no body is sent, and the content type is
        /// form-urlencoded.
        /// </summary>
        public static T Get<T>(string apiPath, IDictionary<string, string> parameters) where T : ApiResponse
        {
            return Request<T>(HttpMethod.Get, apiPath, parameters, null, HttpContentType.FormUrlEncoded);
        }

        #endregion

        #region 核心 请求方式

        /// <summary>
        /// 请求API
        /// </summary>
        /// <typeparam name="T">响应实体类型</typeparam>
        /// <param name="httpMethod">请求方法</param>
        /// <param name="apiPath">请求地址路径</param>
        /// <param name="parameters">请求参数，此参数将被追加到url上，GET和POST均有效。
        /// POST时，如果body不为null则优先序列化body作为请求内容，否则将此参数键值对追加到请求URL上
        /// </param>
        /// <param name="body">请求方式为POST时的数据实体</param>
        /// <param name="contentType">HTTP请求头ContentType参数值，为空时将默认使用application/json</param>
        /// <param name="httpTimeoutInSeconds">HTTP请求无响应超时时间</param>
        /// <param name="readWriteTimeoutInSeconds">HTTP数据传输时读写超时时间</param>
        /// <returns>请求结果</returns>
        private static T Request<T>(HttpMethod httpMethod, string apiPath, IDictionary<string, string> parameters,
            object body = null, HttpContentType contentType = HttpContentType.Json,
            int httpTimeoutInSeconds = -1, int readWriteTimeoutInSeconds = -1)
            where T : ApiResponse
        {
            ValidationUtil.RequireNotEmpty(apiPath, "api路径不能为空");
            string url = apiPath.StartsWith("http://") || apiPath.StartsWith("https://") ? apiPath : BuildBackendUrl(apiPath);

            // 序列化请求内容
            IDictionary<string, string> urlKeyValues = null;
            string serializedContent = null;
            // At most one of urlKeyValues and serializedContent is set. GET puts parameters in the
            // URL. Other methods serialize body to JSON when it is present, or else form-encode
            // parameters. If both are null, no content is sent.
            if (httpMethod == HttpMethod.Get)
            {
                urlKeyValues = parameters;
            }
            else if (body != null)
            {
                serializedContent = JsonConvert.SerializeObject(body);
            }
            else if (parameters != null)
            {
                serializedContent = parameters.ToHttpKeyValueString(true);
            }

            // 身份认证及请求头追加
            IDictionary<string, string> extendedHeaders = null;
            // Without a login, extendedHeaders stays null, so the request carries neither the
            // token nor the language header.
            if (Global.IsLogin)
            {
                extendedHeaders = new Dictionary<string, string>()
                {
                    { KeyToken, Global.UserInfo.loginToken },
                    { Language, Global.Language }
                };
            }

            return ResolveResponse<T>(HttpRequestUtil.SendRequest(httpMethod.ToString(), url, urlKeyValues,
                serializedContent, contentType.GetName(),
                extendedHeaders, false, httpTimeoutInSeconds, readWriteTimeoutInSeconds));
        }

        public static string BuildBackendUrl(string apiPath)
        {
            return BuildUrl(Consts.Api, apiPath);
        }

        public static string BuildUrl(string url, string apiPath)
        {
            return url.TrimEnd('/') + "/" + apiPath.TrimStart('/');
        }

        /// <summary>
        /// 描述接口返回结果
        /// </summary>
        /// <typeparam name="T">期望结果类型</typeparam>
        /// <param name="responseJson">请求响应内容</param>
        /// <returns>服务器响应值</returns>
        public static T ResolveResponse<T>(string responseJson) where T : ApiResponse
        {
            // Validation runs before deserializing, so empty or non-JSON text fails with a clear
            // exception rather than inside JsonConvert.
            CheckResponseApiJson(responseJson);

            var responseResult = JsonConvert.DeserializeObject<T>(responseJson);
            //200表示响应OK，其余均视为失败
            if (responseResult.code == CodeSuccess)
            {
                return responseResult;
            }

            // A code other than 200 is translated to a local error code, and the server's msg
            // becomes the exception message.
            throw new ServiceException(ServerApiCodes.MapToLocal(responseResult.code), responseResult.msg);
        }

        public static void CheckResponseApiJson(string responseJson)
        {
            if (string.IsNullOrEmpty(responseJson))
            {
                throw new ServiceException("服务请求错误：未收到响应");
            }

            bool validJsonFormat = false;
            try
            {
                // A reply that does not parse as a JSON object is logged and then surfaces as a
                // WebException with status UnknownError.
                validJsonFormat = JObject.Parse(responseJson).ContainsKey(FieldCode);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "反序列化请求响应失败，可能格式错误");
                if (!validJsonFormat)
                {
                    throw new WebException("返回数据格式错误：非JSON格式", WebExceptionStatus.UnknownError);
                }
            }
        }

        #endregion 核心 请求方式

        #region

        /// <summary>
        /// 获取下载请求参数
        /// </summary>
        /// <param name="pageIndex">当前请求页码</param>
        /// <param name="lastSync">上次同步时间</param>
        /// <returns>构造好的请求参数</returns>
        public static IDictionary<string, string> GetDownloadRequestParam(int pageIndex, DateTime lastSync)
        {
            // For example, pageIndex 3 gives pageSize "2000", pageNum "3" and date set to lastSync
            // formatted by ToDateTimeString.
            return new Dictionary<string, string>
            {
                {FieldPageSize, DownloadPageSize.ToString()},
                {FieldPageNum, pageIndex.ToString()},
                {FieldLastSync, lastSync.ToDateTimeString()}
            };
        }

        #endregion
        /// <summary>
        /// Used only by CheckResponseApiJson to log parse failures.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
