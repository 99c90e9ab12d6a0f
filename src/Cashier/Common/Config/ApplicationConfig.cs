using System;
using Cashier.Common.Global;


namespace Cashier.Common.Config {
    public static class ApplicationConfig {
        private const int DefaultMaxHttpLogSize = 10000;
        public static int MaxHttpLogSize => ConfigUtils.GetConfigInt("MaxHttpLogSize", DefaultMaxHttpLogSize);
        public static string OemCodeString => GetLoginOem();
        private static string GetLoginOem()
        {
            string env = ConfigUtils.GetConfig("Environment", "oemCode");
            if (env == "0")
            {
                env = "oemCode"; 
            }
            if (env == "1")
            {
                env = "common"; 
            }
            if (env == "2")
            {
                env = "commonUat";
            }
            return env;
        }
        public static string ServerLoginAddress => GetLoginUrl();

        private static string GetLoginUrl()
        {
            string loginURL = ConfigUtils.GetConfig("ServerLoginAddress",OemParameters.Instance.SSO);
            if ("1".Equals(ConfigUtils.GetConfig("IsHttp")))
            {
                loginURL = loginURL.Replace("https", "http");
            }
            return loginURL;
        }
        public static string BusinessAddress => GetBusinessUrl();

        public static string GetBusinessUrl()
        {
            var businessUrl = ConfigUtils.GetConfig("BusinessAddress");
            string url = !string.IsNullOrWhiteSpace(businessUrl) ? businessUrl : $"{Global.Global.UserInfo.systemData.apiUrl}/";
            if ("1".Equals(ConfigUtils.GetConfig("IsHttp")) && url.Contains("uat", StringComparison.OrdinalIgnoreCase))
            {
                url = url.Replace("https", "http");
            }
            return url;
        }
        public static string VersionCheckAddress=>ConfigUtils.GetConfig("VersionCheckAddress",OemParameters.Instance.Update);
        public static string Pay => ConfigUtils.GetConfig("Pay", Global.Global.UserInfo.systemData.payUrl);
        public static string MarketUrl => ConfigUtils.GetConfig("MarketAddress", Global.Global.UserInfo.systemData.marketUrl);
        public static int MaxOfflineSeconds => ConfigUtils.GetConfigInt("MaxOfflineSeconds", 259200);
        public static bool LogSql => ConfigUtils.GetConfigBool("LogSql", false);
        public static string StatisticalAddress => ConfigUtils.GetConfig("CashierManageAddress", OemParameters.Instance.LsManage);
        public static string GoodsAddress=> ConfigUtils.GetConfig("ServerGoodsAddress", OemParameters.Instance.LsGood);
        public static string OrderAddress => ConfigUtils.GetConfig("ServerOrderAddress", OemParameters.Instance.LsOrder);
        public static string CoreAddress => ConfigUtils.GetConfig("ServerCoreAddress", OemParameters.Instance.Core);
        public static string Goods_OSS_Address => ConfigUtils.GetConfig("GoodsOSSAddress", OemParameters.Instance.OSSPath);
        public static string AdvertisingAddress => ConfigUtils.GetConfig("AdvertisingAddress", OemParameters.Instance.API_ADV);
        public static string FcUrl => ConfigUtils.GetConfig("FcAddress", OemParameters.Instance.FcUrl);
        public static string Member => ConfigUtils.GetConfig("Member", OemParameters.Instance.Crm);
        public static string GroupBuyingAddress=> ConfigUtils.GetConfig("GroupBuyingAddress", OemParameters.Instance.GroupBuyingAddress);
        public static string Register_Member_Url
        {
            get
            {
                if (GlobalData.Instance.CurAppType==global::Infrastructure.Enums.AppChannelType.Oblero) 
                {
                    return ConfigUtils.GetConfig("Register_Member_Url", "https://qr.channel-two.example/dispatcher?type=register&platform=retail&store_code=");
                }
                else
                {
                    return ConfigUtils.GetConfig("Register_Member_Url", "https://order.channel-one.example/cashier/dispatcher?type=register&platform=retail&store_code=");
                }
            }
        }
        public static string Store_Url => ConfigUtils.GetConfig("Store_Url", "https://order.channel-one.example/cashier/dispatcher?code=");
        public static string ConnectionString = $"Data Source={Global.Global.LocalAppDataPath.Replace("\\", "/")}/data/db/pos.db;Cache=Shared;";

        public static class Debug
        {
            /// <summary>
            /// 是否为 Debug 版本
            /// </summary>
            public static bool IsDebug =>
#if DEBUG
            true;
#else
            false;
#endif
            public static bool IsRelease => !IsDebug;

            /// <summary>
            /// 是否显示全屏的开关
            /// </summary>
            public static bool DefaultFullScreen
                = true;

            public static bool ShowFullScreen => ConfigUtils.GetConfigBool("debug:FullScreen", DefaultFullScreen) || !IsDebug;

            /// <summary>
            /// 是否需要分解数据
            /// </summary>
            public static bool BreakDownData => ConfigUtils.GetConfigBool("debug:BreakDownData", false) && IsDebug;
            /// <summary>
            /// 是否允许Http代理
            /// </summary>
            public static bool AllowHttpProxy =>ConfigUtils.GetConfigBool("debug:AllowHttpProxy", false);
            /// <summary>
            /// 支付最大等待秒数 debug:PayMaxWaitTime==0使用服务端返回
            /// </summary>
            public static int PayMaxWaitTime => ConfigUtils.GetConfigInt("debug:PayMaxWaitTime", 0);
            /// <summary>
            /// 输出心跳日志
            /// </summary>
            public static bool LogHeartBeat => ConfigUtils.GetConfigBool("debug:LogHeartBeat", false) && IsDebug;
            /// <summary>
            /// 将签到信息写到文件
            /// </summary>
            public static bool PrintToFile =>ConfigUtils.GetConfigBool("debug:PrintToFile", false) && IsDebug;
            /// <summary>
            /// 是否不加密通讯数据
            /// </summary>
            public static bool BreakDataEncryption => BreakData();

            public static bool IsPrintSql => ConfigUtils.GetConfigBool("IsPrintSql", false) && IsDebug;

            private static bool BreakData()
            {
                if (!IsDebug)
                    return true;

                var breakDataEncrypt = ConfigUtils.GetConfig("BreakDataEncryption");
                if (breakDataEncrypt == "1")
                    return false;
                return true;
            }
            /// <summary>
            /// 是否需要激活
            /// </summary>
            public static bool IsBreakActive => BreakActive();
            private static bool BreakActive()
            {
                if (!IsDebug)
                    return false;
                var breakActive = ConfigUtils.GetConfig("BreakActive");
                if (breakActive == "1")
                    return true;
                return false;
            }
        }
    }
}
