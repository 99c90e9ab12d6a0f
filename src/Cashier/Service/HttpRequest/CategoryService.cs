/*
 * Sends category add, delete, sort and update requests to the goods service as signed POST calls.
 * Each method builds a dictionary of string fields holding the request JSON, a fresh trace number,
 * the POS number and the logged-in user id. It then adds a key_sign computed from those fields and
 * the POS token, and sends the dictionary as a JSON body with the user's login token as the
 * Authorization header. The reply is converted into DistributedResponseBase<string>.
 */
using System.Net.Http;
using System;

using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Infrastructure.Http.Request;
using Cashier.Model;
using Cashier.Service.Interface;
using System.Threading.Tasks;
using System.Net;
using System.Collections.Generic;
using Cashier.Common.Config;
using Cashier.Common.Model;
using Cashier.Common.Global;

namespace Cashier.Service.HttpRequest
{
    /// <summary>
    /// Reads the POS identity from PosInfo and the user from Global.UserInfo, so a user must be
    /// logged in before any method runs.
    /// </summary>
    public class CategoryService : BaseService, ICategoryService
    {
        /// <summary>
        /// 添加类目
        /// </summary>
        public async Task<DistributedResponseBase<string>> AddCategory(ProductCategoryVo category, string parentId = null, int pcLevel = 1)
        {
            // A single category is wrapped in a one-item list; with the defaults, AddCategory(vo)
            // sends PcLevel 1 and a null Level1Id.
            var request = new ProductCategoryAddReq
            {
                CategoryVoList = new List<ProductCategoryVo> { category },
                PcLevel = pcLevel,
                Level1Id = parentId
            };

            // The request object travels as a JSON string inside the outer JSON body, so it
            // arrives escaped as one string value. The "N" format gives 32 hex digits without
            // hyphens, and each call gets a new trace number.
            var data = new Dictionary<string, string>()
            {
                { "api_ver", "130" },
                { "data", request.ToJson() },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "user_id", ((LoginConfirmResultData)Global.UserInfo).userId.ToString() }
            };
            // key_sign must be added last so the signature covers every other field. It is not
            // itself part of what gets signed.
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            // If Global.UserInfo is some other type, this cast throws InvalidCastException. If it
            // is null, reading loginToken throws NullReferenceException.
            var headers = new Dictionary<string, string>() { { "Authorization", ((LoginConfirmResultData)Global.UserInfo).loginToken }};

            // The awaited send completes before the reply is parsed. Only the path differs between
            // the four methods.
            var responseResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.Compose(ApplicationConfig.GoodsAddress, "/open/product/category/save"), Newtonsoft.Json.JsonConvert.SerializeObject(data), headers);

            // The reply text is read as a response envelope whose payload is a string.
            return responseResult.GetObject<DistributedResponseBase<string>>();
        }

        /// <summary>
        /// 删除类目
        /// </summary>
        public async Task<DistributedResponseBase<string>> DelectedCategory(ProductCategoryDelReq ids)
        {
            // The caller's ProductCategoryDelReq is serialized as given; no ids are checked here.
            var data = new Dictionary<string, string>()
            {
                { "api_ver", "130" },
                { "data", ids.ToJson() },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "user_id", ((LoginConfirmResultData)Global.UserInfo).userId.ToString() }
            };
            // Signed after all other fields, as in AddCategory.
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            var headers = new Dictionary<string, string>() { { "Authorization", ((LoginConfirmResultData)Global.UserInfo).loginToken } };

            // The body is sent to the delete path; headers match the other calls.
            var responseResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.Compose(ApplicationConfig.GoodsAddress, "/open/product/category/delete"), Newtonsoft.Json.JsonConvert.SerializeObject(data), headers);

            return responseResult.GetObject<DistributedResponseBase<string>>();
        }

        /// <summary>
        /// 类目排序
        /// </summary>
        public async Task<DistributedResponseBase<string>> SortCategory(ProductCategorySortReq req)
        {
            // The sort request is passed through unchanged as the data field.
            var data = new Dictionary<string, string>()
            {
                { "api_ver", "130" },
                { "data", req.ToJson() },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "user_id", ((LoginConfirmResultData)Global.UserInfo).userId.ToString() }
            };
            // Signature again computed over the six fields above with the POS token.
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            var headers = new Dictionary<string, string>() { { "Authorization", ((LoginConfirmResultData)Global.UserInfo).loginToken } };

            // The body is sent to the sort path.
            var responseResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.Compose(ApplicationConfig.GoodsAddress, "/open/product/category/sort"), Newtonsoft.Json.JsonConvert.SerializeObject(data), headers);

            return responseResult.GetObject<DistributedResponseBase<string>>();
        }

        /// <summary>
        /// 更新类目
        /// </summary>
        public async Task<DistributedResponseBase<string>> UpdateCategory(ProductCategoryPutReq req)
        {
            // The update request is passed through unchanged as the data field.
            var data = new Dictionary<string, string>()
            {
                { "api_ver", "130" },
                { "data", req.ToJson() },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "user_id", ((LoginConfirmResultData)Global.UserInfo).userId.ToString() }
            };
            // Signature covers all fields except itself.
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));

            var headers = new Dictionary<string, string>() { { "Authorization", ((LoginConfirmResultData)Global.UserInfo).loginToken } };

            // The body is sent to the update path.
            var responseResult = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.Compose(ApplicationConfig.GoodsAddress, "/open/product/category/update"), Newtonsoft.Json.JsonConvert.SerializeObject(data), headers);

            return responseResult.GetObject<DistributedResponseBase<string>>();
        }
    }
}
