using System.Collections.Generic;

namespace Cashier.Common.Model
{
    /// <summary>
    /// Login result extended with the store's user list and the system addresses.
    /// </summary>
    public class UserInfo : LoginConfirmResultData
    {
        // 门店用户信息
        public List<LoginResultData_UserInfo> userList { get; set; }

        public LoginResultData_SystemInfo systemData { get; set; }
        
        /// <summary>
        /// Shared static set. Together with storeType "100" and roleType "5", membership of
        /// userType in this set makes IsAdmin true. Changing the set affects every UserInfo.
        /// </summary>
        private static HashSet<string> storeUserTypes = new HashSet<string>() { "0", "1", "1260500", "2260500", "1260503", "2260503" };
        
        /// <summary>
        /// 是否是门店管理员
        /// </summary>
        /// <returns></returns>
        public bool IsAdmin()
        {
            // A missing user_info means no admin rights, whatever the other fields hold.
            if (user_info == null)
            {
                return false;
            }
            // All three checks must pass, each by exact string match. A null userType is simply
            // not contained, so the result is false.
            return user_info.storeType == "100" && roleType == "5" && storeUserTypes.Contains(userType);
        }
    }

    /// <summary>
    /// One entry of userList. This IsAdmin uses its own exclusion list, which differs from
    /// storeUserTypes in UserInfo.
    /// </summary>
    public class LoginResultData_UserInfo
    {
        public string accountName { get; set; }

        public string userId { get; set; }

        public string merchantNo { get; set; }

        public string rolesId { get; set; }

        public string roleName { get; set; }

        public string userType { get; set; }

        public string phone { get; set; }
        public string storeName { get; set; }

        /// <summary>
        /// Anything outside the five excluded codes counts as admin, including null and unknown
        /// codes. For example, "1" gives true, "2260511" gives false and null gives true.
        /// </summary>
        public bool IsAdmin => userType != "2"
                               && userType != "1260511"
                               && userType != "2260511"
                               && userType != "1260513"
                               && userType != "2260513";

        /// <summary>
        /// An empty or missing storeName is read as a store not yet opened.
        /// </summary>
        public bool IsNotOpened => string.IsNullOrEmpty(storeName);
        // 1门店管理员
        // 2店员
        // 1260511 门店管理员
        // 2260511 店员 折扣权限  /cashierRest/login/employee
        
        // 1260513  加盟管理 : 门店总机负责人
        // 2260513  加盟收银 : 门店分机负责人
    }

    /// <summary>
    /// Service base addresses and MQTT settings. All are plain strings that nothing here validates,
    /// so any of them may be null.
    /// </summary>
    public class LoginResultData_SystemInfo
    {
        public string apiUrl { get; set; }

        public string homeUrl { get; set; }

        public string loginUrl { get; set; }

        public string ossUrl { get; set; }

        public string cashierOssUrl { get; set; }

        public string cyApiUrl { get; set; }

        public string cyOrderUrl { get; set; }

        public string cashierCoreUrl
        {
            get;
            set;
        }

        public string lsGoodsUrl { get; set; }

        public string lsOrderUrl { get; set; }

        public string coreUrl { get; set; }

        public string crmUrl { get; set; }

        public string payUrl { get; set; }

        public string imgOssUrl { get; set; }

        public string logCashierBucket { get; set; }

        public string imgCashierBucket { get; set; }

        public string devUrl { get; set; }

        public string cashierManageUrl { get; set; }

        #region MQTT

        public string mqttClientId { get; set; }

        public string mqttUser { get; set; }

        public string mqttPassword { get; set; }

        public string ossEndpoint { get; set; }
        
        #endregion
        
        public string iotHost { get; set; }

        /// <summary>
        /// 国通第三方支付  getToONCheckId 复合性扫码支付返回checkId 用到的地址
        /// </summary>
        public string offlinePayUrl { get; set; }

        public string openMarketingUrl { get; set; }
        /// <summary>
        /// 二维码扫码支付的url
        /// </summary>
        public string marketUrl { get; set; }
    }

    /// <summary>
    /// Most codes are kept as strings, so comparisons such as roleType "5" in IsAdmin are text
    /// matches. Only activationStatus and accessStatus are ints, and they read as 0 when absent.
    /// </summary>
    public class LoginConfirmResultData
    {
        /// <summary>
        /// oem编码
        /// </summary>
        public string oemCode { get; set; }

        public string permissionVersion { get; set; }
        /// <summary>
        /// 代理商ID
        /// </summary>
        public string agentId { get; set; }
        /// <summary>
        /// 品牌ID
        /// </summary>
        public string brandId { get; set; }
        /// <summary>
        /// 品牌编号
        /// </summary>
        public string brandNo { get; set; }
        /// <summary>
        /// 商户编号
        /// </summary>
        public string merchantNo { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string merchantName { get; set; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { get; set; }
        /// <summary>
        /// 终端编号
        /// </summary>
        public string terminalNo { get; set; }
        /// <summary>
        /// 终端token 临时, C#用到
        /// </summary>
        public string terminalToken { get; set; }
        /// <summary>
        /// 用户Id
        /// </summary>
        public string userId { get; set; }
        /// <summary>
        /// 账号名称
        /// </summary>
        public string accountName { get; set; }
        /// <summary>
        /// 角色名称
        /// </summary>
        public string roleName { get; set; }
        /// <summary>
        /// 用户类型 cy账号体系标识
        /// </summary>
        public string userType { get; set; }
        /// <summary>
        /// 用户类型 收银通标识 1 店员  2店长  9人事
        /// </summary>
        public string roleType { get; set; }
        /// <summary>
        /// 账号token 临时, C#用到
        /// </summary>
        public string loginToken { get; set; }
        /// <summary>
        /// 功能码地址
        /// </summary>
        public string fcUrl { get; set; }
        /// <summary>
        /// 功能码token
        /// </summary>
        public string fcToken { get; set; }
        /// <summary>
        /// 产品key
        /// </summary>
        public string productkey { get; set; }
        /// <summary>
        /// mqtt需要的的设备名称
        /// </summary>
        public string deviceName { get; set; }
        /// <summary>
        /// mqtt需要的的设备secret
        /// </summary>
        public string deviceSecret { get; set; }
        /// <summary>
        /// 激活状态:0-待激活  1-已激活  2-已过期 
        /// </summary>
        public int activationStatus { get; set; }
        /// <summary>
        /// 设备有效期截至时间
        /// </summary>
        public string deviceExpireDate { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string refreshToken { get; set; }
        /// <summary>
        /// 新增角色标签
        /// </summary>
        public string cashierRoleName { get; set; }

        /// <summary>
        /// May be null. UserInfo.IsAdmin checks this before reading storeType.
        /// </summary>
        public LoginCgOldData user_info { get; set; }

        public string keySign { get; set; }
        /// <summary>
        /// 门店账号是否过期 1 正常 2已过期
        /// </summary>
        public int accessStatus { get; set; }
        /// <summary>
        /// 会员开关 1开启 0关闭
        /// </summary>
        public string memberOpenSwitch { get; set; }
        /// <summary>
        /// 激活开关(1开启 0关闭)
        /// </summary>
        public string selfActivationSwitch { get; set; }
        /// <summary>
        /// 版本变更执行便捷配置变更;便捷配置ID
        /// </summary>
        public string appConfigId { get; set; }
    }

    /// <summary>
    /// Identifiers storeId and tenantId are longs, while the codes stay strings. tradeType is an
    /// int, with its values listed in its summary.
    /// </summary>
    public class LoginCgOldData
    {
        /// <summary>
        /// 有效期
        /// </summary>
        public string expireDate { get; set; }
        /// <summary>
        /// 交易方式 1-有网 2-断网  3-限时断网
        /// </summary>
        public int tradeType { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string storeCode { get; set; }
        /// <summary>
        /// 门店id
        /// </summary>
        public long storeId { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { get; set; }
        /// <summary>
        /// 门店类型
        /// </summary>
        public string storeType { get; set; }
        /// <summary>
        /// 系统版本
        /// </summary>
        public string systemVersion { get; set; }
        /// <summary>
        /// 租户编号
        /// </summary>
        public string tenantCode { get; set; }
        /// <summary>
        /// 租户ID
        /// </summary>
        public long tenantId { get; set; }
        /// <summary>
        /// 租户名称
        /// </summary>
        public string tenantName { get; set; }
        /// <summary>
        /// 终端编码
        /// </summary>
        public string posNo { get; set; }
        /// <summary>
        /// 终端token 临时, C#用到
        /// </summary>
        public string posToken { get; set; }
        /// <summary>
        /// 功能码token
        /// </summary>
        public string fcToken { get; set; }

        /// <summary>
        /// 店员手机号
        /// </summary>
        public string userPhone { get; set; }
    }
}
