/*
 * Static, process-wide point-of-sale settings. App sign, version, device id, tokens and feature
 * flags are assigned from elsewhere, while merchant and terminal numbers are read live from
 * Global.Global.UserInfo and the resource sign from SystemBranch. Version must be set before
 * AppVersion or AppVersionCode is read.
 */
namespace Cashier.Common.Config
{
    public static class PosInfo
    {
        const int WindowsDevice = 2;
        public static string AppSign { get; set; }
        public static System.Version Version { get; set; }

        public static string AppVersion
        {
            get
            {
                return "V"+ Version.ToString();
            }
        }
        public static int AppVersionCode
        {
            get
            {
                var versionArr = Version.ToString().Split('.');
                var revision = versionArr[3].PadLeft(2, '0');

                return Convert.ToInt32(versionArr[0] + versionArr[1] + versionArr[2] + revision);

            }
        }

        public static string DeviceId { get; set; }

        public static int DeviceType
        {
            // Always 2, the WindowsDevice constant.
            get { return WindowsDevice; }
        }

        public static string AppResourceSign
        {
            get
            {
                return SystemBranch.CurrentSign;
            }
        }
        public static string Token { get; set; } = "";
        public static string PosToken { get; set; } = "";
        public static string FcToken { get; set; }
        /// <summary>
        /// Null when no user info is loaded; the same holds for TerminalNo.
        /// </summary>
        public static string MerchantNo
        {
            get
            {
                return Global.Global.UserInfo?.merchantNo;
            }
        }
        public static string TerminalNo
        {
            get
            {
                return Global.Global.UserInfo?.terminalNo;
            }
        }
        public static string PosNo = "";
        /// <summary>
        /// 是否Oem版本
        /// </summary>
        public static bool SupportOem { get; set; } = false;
        /// <summary>
        /// 服务器要求首次同步服务端数据
        /// </summary>
        public static bool ShouldDownloadSync { get; set; } = false;

        /// <summary>
        /// 是否支持离线
        /// </summary>
        public static bool SupportOfflineMode { get; set; } = false;
    }

}
