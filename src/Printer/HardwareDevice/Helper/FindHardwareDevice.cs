/*
 * Discovers printer connections on Windows. USB printers are found by matching device-enumeration
 * results against the usbprint service's registry list. Serial ports come from RJCP's port list,
 * and parallel ports come from WMI with a registry fallback. Installed printers come from WMI,
 * filtered by a name rule. FindPrinterAsync wraps the USB search in a dictionary keyed by
 * connection type. The methods keep no state between calls apart from the shared logger.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using RJCP.IO.Ports;
using WmiLight;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Security.Cryptography.X509Certificates;
using Printer.WindosAPI.Enums;
using Printer.HardwareDevice.WindosAPI.Helper;
using Printer.HardwareDevice.Model;
using HardwareDevice.Enums;

namespace Printer.HardwareDevice.Helper
{
    public static class FindHardwareDevice
    {

        /// <summary>
        /// WMI and registry failures are written to this "hardware" logger instead of propagating.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        private static readonly int PairCount = 16;

        /// <summary>
        /// 获取USB连接的打印机
        /// </summary>
        /// <param name="type">为2时不查找USB设备</param>
        /// <param name="blueall">未使用的参数</param>
        public static Dictionary<ConnectionType, object> FindPrinterAsync(int type = 0, bool blueall = true)
        {
            //获取的硬件端口，以及名字
            var printerDevices = new Dictionary<ConnectionType, object>();
            // Any type other than 2 searches USB, limited to devices present now but not to
            // driverless ones.
            if (type != 2)
            {
                var devices = CatchAllDevice(true, false);
                if (devices.Count > 0)
                {
                    // The stored value is a List<string> of symbolic links boxed as object. The
                    // key is added only when at least one device matched, so an empty dictionary
                    // means nothing was found.
                    var deviePorts = devices.Select(x => x.mSymbolicLink.ToString()).ToList();
                    printerDevices.Add(ConnectionType.Usb, deviePorts);
                }
            }
            return printerDevices;
        }
        /// <summary>
        /// 获取电脑所有的COM端口
        /// </summary>
        public static List<string> GetAllCOM()
        {
            string[] allcomnames = SerialPortStream.GetPortNames();
            return allcomnames.ToList();
        }

        /// <summary>
        /// 获取所有的LPT
        /// </summary>
        public static List<string> GetLptPar()
        {
            var lptNames = new List<string>();

            try
            {
                using (var connection = new WmiConnection())
                {
                    foreach (var result in connection.CreateQuery("SELECT Name FROM Win32_ParallelPort"))
                    {
                        var name = result.GetPropertyValue<string>("Name");
                        Console.WriteLine("名称: " + name);
                        if (!string.IsNullOrEmpty(name))
                        {
                            lptNames.Add(name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The registry is read only when the WMI query throws, and names WMI added before
                // failing stay in the list.
                _logger.Info("【打印】: " + ex.Message);
                try
                {
                    string registryPath = @"HARDWARE\DEVICEMAP\PARALLEL PORTS";
                    using (var localKey = Registry.LocalMachine.OpenSubKey(registryPath))
                    {
                        if (localKey != null)
                        {
                            foreach (string valueName in localKey.GetValueNames())
                            {
                                var value = localKey.GetValue(valueName).ToString();
                                //去掉路径，只取名称部分
                                var comInfo = value.Substring(value.LastIndexOf('\\') + 1);
                                lptNames.Add(comInfo);
                            }
                        }
                    }
                }
                catch (Exception ex2)
                {
                    // A failing fallback is logged and the names gathered so far are returned, so
                    // the result is never null.
                    _logger.Error("【打印】: " + ex2.Message);
                }
            }
            return lptNames;
        }


        /// <summary>
        /// 名称中包含onenote、microsoft、wps、冒号或pdf的打印机会被筛选掉
        /// </summary>
        public static bool IsPassBuiltRule(string name)
        {
            // Matching is case-insensitive because the name is lower-cased before each check; name
            // must not be null.
            if (name.ToLower().Contains("onenote") || name.ToLower().Contains("microsoft") || name.ToLower().Contains("wps") || name.ToLower().Contains(":") || name.ToLower().Contains("pdf"))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取已安装打印机列表
        /// </summary>
        /// <returns>已安装打印机列表</returns>
        public static List<string> GetInstalledPrinters()
        {
            var printerNames = new List<string>();

            try
            {
                using (var connection = new WmiConnection())
                {
                    var results = connection.CreateQuery("SELECT Name FROM Win32_Printer");
                    foreach (var printer in results)
                    {
                        var name = printer.GetPropertyValue<string>("Name");
                        // 去除前后空白字符
                        if (!string.IsNullOrEmpty(name))
                        {
                            name = name.Trim();
                            if (IsPassBuiltRule(name))
                            {
                                printerNames.Add(name);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "【打印】GetInstalledPrinters 查询失败");
                // Callers get null when the query fails but an empty list when it succeeds with no
                // qualifying printers, so the two cases must be told apart.
                return null;
            }

            return printerNames;
        }
        /// <summary>
        /// Returns enumerated devices whose symbolic link contains one of the IDs listed under the
        /// usbprint service key. connnectedOnly adds the present-only flag and driverLessOnly adds
        /// the driverless flag. If the registry key is missing there are no IDs and the result is
        /// empty.
        /// </summary>
        public static List<DeviceItem> CatchAllDevice(bool connnectedOnly, bool driverLessOnly)
        {
            var printDevices = new List<DeviceItem>();
            var unmanagedMemory = IntPtr.Zero;
            var enumeratorFlags = DEIFlags.DICFG_AllClasses;
            if (connnectedOnly)
            {
                enumeratorFlags |= DEIFlags.DICFG_Present;
            }
            if (driverLessOnly)
            {
                enumeratorFlags |= DEIFlags.Driverless;
            }
            var enumeratorInfo = new DeviceEnumeratorInfo(enumeratorFlags, unmanagedMemory);
            // EnumerateDevices fills enumeratorInfo.DeviceList, which is read after the registry
            // pass.
            DeviceSelectionHelper.EnumerateDevices(enumeratorInfo);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(unmanagedMemory);
            unmanagedMemory = IntPtr.Zero;

            RegistryKey key = Registry.LocalMachine;
            var printIds = new List<string>();

            // The path is opened one segment at a time; once a segment is missing, key stays null
            // and later segments are skipped.
            foreach (var sec in @"SYSTEM\CurrentControlSet\Services\usbprint\Enum".Split('\\'))
            {
                if (key != null)
                {
                    key = key.OpenSubKey(sec, false);
                }
            }

            if (key != null)
            {
                var valueNames = key.GetValueNames();
                int count = (int)key.GetValue("Count");
                foreach (string valueStr in valueNames)
                {
                    // The value-kind test comes first, so non-string entries such as Count never
                    // reach int.Parse; only numbered entries below Count are taken.
                    if (key.GetValueKind(valueStr) == RegistryValueKind.String && int.Parse(valueStr) < count)
                    {
                        printIds.Add((string)key.GetValue(valueStr));
                    }
                }
                key.Dispose();
            }

            if (printDevices != null)
            {
                foreach (var devItem in enumeratorInfo.DeviceList)
                {
                    foreach (var printID in printIds)
                    {
                        // Registry IDs use backslashes where symbolic links use '#', so an ID
                        // A\B\C matches a link containing A#B#C. A device matching several IDs is
                        // added once per match.
                        if (devItem.mSymbolicLink.Contains(printID.Replace("\\", "#")))
                        {
                            printDevices.Add(devItem);
                        }
                    }
                }
            }
            return printDevices;
        }
    }
}
