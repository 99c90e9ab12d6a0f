/*
 * Reads and writes the store's inventory settings on the goods service and keeps the current
 * settings in the process-wide Global.InventoryCache. Each request builds a flat string dictionary
 * of protocol fields and signs it with the inherited KeySign using the POS token. The dictionary
 * is then serialized to JSON and posted with the login token as the Authorization header.
 * InitInventory calls QueryInventoryConfigAsync and copies the returned inventory section into the
 * cache. UpdateInventoryCache and ClearInventoryCache change the cache directly without contacting
 * the server.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model.Inventory;
using Cashier.Common.Model.Setting;
using Cashier.Common.Share;
using Dapper;
using Infrastructure.Interfaces;
using Mapster;
using Newtonsoft.Json;
using Cashier.Data;
using Product.Model.Response;
using Product.Core.Interfaces;
using Product.Infrastructure.Security;

namespace Product.Service
{
    /// <summary>
    /// 系统设置服务
    /// </summary>
    public class SystemSettingService :  SignUtil ,ISystemSetting
    {
          private readonly ILsLogger _logger;

      
        public SystemSettingService(ILsLogger logger)
        {
             _logger = logger;
        }

        #region 库存权限查询

        /// <summary>
        /// 查询库存配置
        /// </summary>
        /// <returns></returns>
        public async Task<BasePermissionModel> QueryInventoryConfigAsync()
        {
            // trace_no is a fresh GUID without hyphens, so it differs on every call.
            var data = new Dictionary<string, string>()
            {
                { "api_ver", "131" },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") }
            };
            data.Add("user_id", Global.UserInfo.userId);
            // key_sign is added after all other fields, so the dictionary passed to KeySign holds
            // them but not the signature itself. Any field added after this line is not part of
            // what KeySign sees.
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var requestParamJson = JsonConvert.SerializeObject(data);
            Dictionary<string, string> requestHeader = new Dictionary<string, string>()
            {
                { "Authorization", Global.UserInfo.loginToken }
            };
            var url = UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/base/config/getBasicPermission");

            
            var model = (await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestParamJson, requestHeader,"")).GetObject<BasePermissionModel>();
            // SafetyQuantity is rewritten only when it parses as a decimal. The format drops
            // trailing zeros, so "5.000" becomes "5" and "2.50" becomes "2.5", with up to 11
            // decimal places kept. Text that doesn't parse is returned as received.
            if (model.ActualData?.InventoryAuthorityResp != null && decimal.TryParse(model.ActualData.InventoryAuthorityResp.SafetyQuantity, out decimal num))
            {
                model.ActualData.InventoryAuthorityResp.SafetyQuantity = num.ToString("0.###########");
            }
            return model;
        }
        #endregion

        #region 库存设置
        /// <summary>
        /// 库存设置
        /// </summary>
        public async Task<ProductResBase> InventoryConfigAsync(InventoryConfigDto model)
        {
            // The DTO is mapped to the request model and sent as a JSON string inside the data
            // field, which is built before signing and so is included in key_sign.
            var param = model.Adapt<Product.Model.Stock.InventoryConfig>();
            var data = new Dictionary<string, string>()
            {
                { "api_ver", "131" },
                { "sign_type", "4" },
                { "data", param.ToJson() },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") }
            };
            data.Add("user_id", Global.UserInfo.userId);
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var requestParamJson = JsonConvert.SerializeObject(data);
            Dictionary<string, string> requestHeader = new Dictionary<string, string>()
            {
                { "Authorization", Global.UserInfo.loginToken }
            };
            var url = UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/authority/setting");
            var json = await MiveDorHttpClient.SendAsync(HttpMethod.Post, url, requestParamJson, requestHeader, "");
            // A null response gives a null result instead of an exception.
            var result = json?.GetObject<ProductResBase>();
            return result;
        }

        /// <summary>
        /// 库存设置 缓存
        /// </summary>
        public void UpdateInventoryCache(InventoryConfigDto model)
        {
            if (model == null)
            {
                Global.InventoryCache = null;
                return;
            }

            // The cache holds a new object mapped from model rather than the caller's instance.
            Global.InventoryCache = model.Adapt<InventoryConfigDto>();
        }

        /// <summary>
        /// 初始化库存配置
        /// </summary>
        public async Task InitInventory()
        {
            var json = await QueryInventoryConfigAsync();
            // On failure only a log line is written, and the existing cache is left as it was.
            if (!json.Success)
            {
                _logger.Info("初始化查询库存失败");
                return;
            }

            // If the response has no ActualData, the cache becomes null.
            Global.InventoryCache = json.ActualData?.InventoryAuthorityResp.Adapt<InventoryConfigDto>();
            _logger.Info($"初始化查询库存设置成功：{Global.InventoryCache?.ToJson()}");
        }

        /// <summary>
        /// 清除库存缓存
        /// </summary>
        public void ClearInventoryCache()
        {
            Global.InventoryCache = null;
            _logger.Info("已清除库存设置缓存");
        }

        #endregion

    }
}
