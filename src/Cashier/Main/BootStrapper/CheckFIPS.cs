/*
 * Turns off the Windows FIPS algorithm policy on the local machine by writing 0 to Enabled under
 * the Lsa FipsAlgorithmPolicy key, and logs the old value.
 */
using NLog;
using System;
using Microsoft.Win32;

namespace Cashier.Main.BootStrapper
{
    internal class CheckFIPS
    {
        private readonly static Logger _logger = LogManager.GetCurrentClassLogger();
        internal static void SetFipsAlgorithmPolicy()
        {
            string registryPath = @"SYSTEM\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy";
            try
            {
                // Opening the key for writing needs rights on HKLM; a denied open or write is
                // caught and logged. The registry is left untouched when the key is missing, or
                // when Enabled is absent or already 0.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPath, writable: true))
                {
                    if (key == null)
                    {
                        return;
                    }

                    object value = key.GetValue("Enabled");
                    if (value != null && value.ToString() != "0")
                    {
                        key.SetValue("Enabled", 0, RegistryValueKind.DWord);
                        _logger.Info($"成功将 {registryPath} 的值从 {value}修改为 0。");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"获取或设置fips失败", ex);
            }
        }
    }
}
