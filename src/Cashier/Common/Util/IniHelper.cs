using System.Runtime.InteropServices;
using System.Text;

namespace Cashier.Common.Util
{
    /// <summary>
    /// Reads and writes one value of a Windows ini file, section and key by name.
    /// </summary>
    public class IniHelper
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern bool WritePrivateProfileString(string section, string key, string value, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 写入值，文件不存在时由系统创建
        /// </summary>
        public bool WriteValue(string section, string key, string value, string filePath)
        {
            return WritePrivateProfileString(section, key, value, filePath);
        }

        /// <summary>
        /// 读取值，键不存在时返回空字符串
        /// </summary>
        public string GetValue(string section, string key, string filePath)
        {
            var sb = new StringBuilder(1024);
            GetPrivateProfileString(section, key, string.Empty, sb, sb.Capacity, filePath);
            return sb.ToString();
        }
    }
}
