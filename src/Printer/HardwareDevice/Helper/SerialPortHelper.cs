/*
 * Lists the machine's serial ports and checks whether a named port exists, leaving out ports that
 * WMI reports as Bluetooth virtual ports. GetAllComPorts takes names from RJCP SerialPortStream,
 * orders them by number, and asks IsBTHENUM about each one, so every listing runs one WMI query
 * per port. IsComExists compares a name against that filtered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WmiLight;
using NLog;

namespace Printer.HardwareDevice.Helper
{
    public static class SerialPortHelper
    {
        private static ILogger _logger = LogManager.GetLogger("hardware");

        /// <summary>
        /// 串口是否存在，综合判断系统串口和蓝牙虚拟出来的串口
        /// </summary>
        /// <param name="portName">COM4  COM5  COM1</param>
        /// <returns></returns>
        public static bool IsComExists(string portName)
        {
            // A blank name returns false before any ports are enumerated.
            if (string.IsNullOrWhiteSpace(portName))
            {
                return false;
            }
            var coms = GetAllComPorts();
            if (!coms.Any())
            {
                return false;
            }
            foreach (var p in coms)
            {
                // The comparison ignores case, so com4 matches COM4. A Bluetooth port is not in
                // the list, so it returns false.
                if (string.Equals(p, portName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取所有串口和蓝牙串口
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<string> GetAllComPorts()
        {
            // Sorts by the number after com, so COM10, COM2, COM1 become COM1, COM2, COM10. Names
            // without that pattern sort last under int.MaxValue.
            var systemPorts = RJCP.IO.Ports.SerialPortStream.GetPortNames()?.OrderBy(p =>
            {
                var match = Regex.Match(p.ToLower(), @"com(\d+)");
                return match.Success && int.TryParse(match.Groups[1].Value, out int num) ? num : int.MaxValue;
            }).ToList();

            var result = new List<string>();
            foreach (var port in systemPorts)
            {
                // Only ports that IsBTHENUM does not flag are added, so Bluetooth virtual ports
                // are left out of the result.
                if (!IsBTHENUM(port))
                {
                    result.Add(port);
                }
            }

            return result;
        }

        /// <summary>
        /// 判断是否是蓝牙虚拟出来的串口
        /// </summary>
        /// <param name="comName">COM4</param>
        /// <returns></returns>
        public static bool IsBTHENUM(string comName)
        {
            try
            {
                // The parentheses in the LIKE pattern bound the port name, so (COM1) does not
                // match a caption containing (COM10).
                string wmiQueryString = $"SELECT DeviceID FROM Win32_PnPEntity WHERE Caption LIKE '%({EscapeWqlString(comName)})%'";

                using (WmiConnection con = new WmiConnection())
                {
                    bool isBluetooth = false;
                    foreach (WmiObject wmiObject in con.CreateQuery(wmiQueryString))
                    {
                        var deviceId = wmiObject.GetPropertyValue<string>("DeviceID");
                        // A DeviceID that contains BTHENUM, compared without case, marks the port
                        // as Bluetooth, and the first such match ends the loop.
                        if (!string.IsNullOrWhiteSpace(deviceId) && deviceId.IndexOf("BTHENUM", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            isBluetooth = true;
                            break;
                        }
                    }
                    return isBluetooth;
                }
            }
            catch (Exception e)
            {
                // Any WMI failure is logged and reported as not Bluetooth, so the port stays in
                // the listing.
                _logger.Error(e, "判断蓝牙串口失败");
                return false;
            }
        }

        /// <summary>
        /// 转义WQL字符串中的特殊字符
        /// </summary>
        private static string EscapeWqlString(string value)
        {
            // Null becomes empty. Backslashes are doubled before quotes are escaped, so the
            // backslashes added in front of quotes are not doubled again.
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
