/*
 * Produces a persistent machine identifier for the current Windows user. GetMacAddress first reads
 * a value cached under HKCU\Software\Cashier. Only when that value is blank does it ask GetMac for
 * a network card address, validate it with Check, fall back to a GUID-derived hex string when
 * validation fails, and write the result back. Once a value is stored, every later call returns
 * it, even if the network hardware changes.
 */
using System;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace Shared.Util.Helper
{
    public class MacAddressHelper
    {
        /// <summary>
        /// 无效MAC地址
        /// </summary>
        private const string InvaildAddress = "00000000";

        /// <summary>
        ///MAC地址长度（不带分割符）
        /// </summary>
        private const int MIN_MAC_ADDR_LENGTH = 12;
        /// <summary>
        /// 获取本机网卡物理地址，如果读取不到，则取系统Guid
        /// </summary>
        /// <returns>string</returns>
        public static string GetMacAddress()
        {
            
            // The key is opened writable so the value can be stored with SetValue below, and a
            // missing key is created.
            RegistryKey cashierKey = Registry.CurrentUser.OpenSubKey("Software\\Cashier", true);
            if (cashierKey == null)
            {
                cashierKey = Registry.CurrentUser.CreateSubKey("Software\\Cashier");
            }
            string macAddress = cashierKey.GetValue("MacAddress")?.ToString();
            if (!string.IsNullOrWhiteSpace(macAddress)) return macAddress;
            string mac = GetMac();
            if (!Check(mac)) mac = GuidTo16String();
            cashierKey?.SetValue("MacAddress", mac);
            return mac;
        }
        /// <summary>
        /// 获取系统GUID并转为N位字符串
        /// </summary>
        /// <returns>string</returns>
        private static string GuidTo16String()
        {
            long product = 1;
            // Multiplies one plus each of the 16 GUID bytes into a long, subtracts the current
            // tick count and formats the difference as lowercase hex, so the length is not fixed.
            foreach (byte b in Guid.NewGuid().ToByteArray())
                product *= (b + 1); return string.Format("{0:x}", product - DateTime.Now.Ticks);
        }
        /// <summary>
        /// 验证物理网卡格式是否正确且是否有效
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        private static bool Check(string str)
        {
            // Accepts exactly the 12-character strings that are not all digits: a 12-character hex
            // string with at least one letter passes, while twelve zeros fail the all-digit test.
            if (string.IsNullOrWhiteSpace(str)) return false;
            //如果长度不为12则返回fals
            if (str.Length != MIN_MAC_ADDR_LENGTH) return false;
            //如果是00000000一类的无效字符串则返回false
            if (str.Equals(InvaildAddress)) return false;
            //如果物理网卡号全数字则返回false
            if (IsPureNumber(str)) return false;
            return true;
        }
        /// <summary>
        /// 检查某个字符串是否全数字
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        public static bool IsPureNumber(string str)
        {
            // The pattern also matches the empty string, but Check rejects blank input before
            // calling this.
            Regex Verify = new Regex(@"^[0-9]*$");
            return Verify.IsMatch(str);
        }
        /// <summary>
        /// 获取本机mac地址
        /// </summary>
        /// <returns>string</returns>
        private static string GetMac()
        {
            string mac = "";
            long lastSpeed = -1;
            try
            {
                //枚举本地网卡，获取物理网卡地址
                foreach (var item in NetworkInterface.GetAllNetworkInterfaces())
                {
                    var address = item.GetPhysicalAddress().ToString();
                    // lastSpeed stays -1, so the loop takes the first interface in enumeration
                    // order that has a non-negative speed and an address of at least 12
                    // characters.
                    if (item.Speed > lastSpeed && !string.IsNullOrEmpty(address) && address.Length >= MIN_MAC_ADDR_LENGTH)
                    {
                        mac = address;
                        break;
                    }
                }
            }
            catch(Exception e)
            {
                // Any failure while enumerating adapters is treated as no address, which sends
                // GetMacAddress to the GUID fallback.
                mac = "";
            }
            //如果获取到了物理网卡地址，则替换00时，返回，否则后续步骤返回System_Guid
            if (!string.IsNullOrWhiteSpace(mac))
            {
                // Separators are stripped so that the length check in Check sees 12 hex digits.
                mac = mac.Replace(":", "").Replace("-", "");
                if (mac.Equals(InvaildAddress)) return string.Empty;
                return mac;
            }
            return string.Empty;
        }
    }
}
