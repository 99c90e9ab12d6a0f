/*
 * Builds the two paths used for memory dumps: the dump output folder under the application base
 * directory, and the dump tool executable under the running assembly's folder.
 */
using System;
using System.IO;
using System.Reflection;

namespace Cashier.Main.Monitor
{
    /// <summary>
    /// ProcDump辅助类
    /// </summary>
    public class ProcDumpHelper
    {
        /// <summary>
        /// 获取Dump文件目录
        /// </summary>
        public static string GetDumpFolder()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cache", "Dumps");
        }

        /// <summary>
        /// 获取ProcDump工具路径
        /// </summary>
        public static string GetProcDumpFileName()
        {
            // 64-bit processes use procdump64.exe, others procdump.exe.
            var procDupName = Environment.Is64BitProcess ? "procdump64.exe" : "procdump.exe";
            var application = Assembly.GetExecutingAssembly().Location;
            var appDir = Path.GetDirectoryName(application);
            return Path.Combine(appDir, "Tools", "Procdump", procDupName);
        }
    }
}
