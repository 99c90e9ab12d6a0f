/*
 * Builds a hardware-bound device id by reading processor ids, disk serial numbers and BIOS serial
 * numbers over WMI, concatenating them and hashing the result with Md5Helper.GetMD5Hash. The first
 * result is cached in a static property, so later calls in the process skip WMI. Each reader
 * catches its own errors and returns whatever it gathered, so a partial failure still yields an id
 * built from fewer sources.
 */
using System;
using WmiLight;
using NLog;

namespace Cashier.Infrastructure.Helper
{
    public class ManagementHelper
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private static string deviceId  { get; set; }
        /// <summary>
        /// 1.获得CPUID 
        /// 2.获得硬盘序列号 
        /// 3.获得Bios序列号 
        /// 然后再做Md5运算 得到硬件绑定的id
        /// </summary>
        public static string GetDeviceId()
        {
            string deviceId = "";
            // The cache is checked before any WMI work; an empty value is never treated as cached.
            if (!string.IsNullOrEmpty(ManagementHelper.deviceId))
            {
                return ManagementHelper.deviceId;
            }
            try
            {
                using (WmiConnection connection = new WmiConnection())
                {
                    string cpu = GetCpuId(connection);
                    string physicalMedia = GetPhysicalMedia(connection);
                    string bios = GetBiosInfo(connection);
                    // The order is CPU, disk, BIOS, and each value carries a trailing "|": CPU "A"
                    // and BIOS "B" give "A|B|" before hashing. Changing the order or the
                    // separators changes every device's id.
                    deviceId = cpu + physicalMedia + bios;
                    deviceId = Md5Helper.GetMD5Hash(deviceId);
                    ManagementHelper.deviceId = deviceId;
                    return deviceId;
                }
            }
            catch (Exception ex)
            {
                // If opening the connection or hashing throws, the empty initial value is returned
                // and nothing is cached, so the next call tries again.
                _logger.Error(ex, "获取唯一设备号出错");
            }
            return deviceId;
        }

        private static string GetCpuId(WmiConnection connection)
        {
            string cpuId = "";
            try
            {
                foreach (WmiObject item in connection.CreateQuery("SELECT ProcessorId FROM Win32_Processor"))
                {
                    string tempCpuId = item.GetPropertyValue<string>("ProcessorId");
                    if (!string.IsNullOrEmpty(tempCpuId))
                    {
                        cpuId += tempCpuId.Trim() + "|";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取CPU序列号出错");
            }

            return cpuId;
        }

        private static string GetPhysicalMedia(WmiConnection connection)
        {
            string physicalMedia = "";
            try
            {
                foreach (WmiObject item in connection.CreateQuery("SELECT SerialNumber FROM Win32_PhysicalMedia"))
                {
                    string tempPhysicalMedia = item.GetPropertyValue<string>("SerialNumber");
                    // Empty disk serials are logged and skipped; empty CPU or BIOS values are
                    // skipped without a log entry.
                    if (string.IsNullOrEmpty(tempPhysicalMedia))
                    {
                        _logger.Warn("获取硬盘序列号失败，SerialNumber为空");
                    }
                    else
                    {
                        physicalMedia += tempPhysicalMedia.Trim() + "|";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取硬盘信息出错");
            }
            return physicalMedia;
        }

        private static string GetBiosInfo(WmiConnection connection)
        {
            string bios = "";
            try
            {
                foreach (WmiObject item in connection.CreateQuery("SELECT SerialNumber FROM Win32_BIOS"))
                {
                    string tempBios = item.GetPropertyValue<string>("SerialNumber");
                    if (!string.IsNullOrEmpty(tempBios))
                    {
                        bios += tempBios.Trim() + "|";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取Bios信息出错");
            }
            return bios;
        }
    }
}
