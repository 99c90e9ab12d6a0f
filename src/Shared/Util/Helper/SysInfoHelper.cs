/*
 * Classifies the running Windows into one of four enum values. Windows 11 still reports major
 * version 10, so its build number is read from the registry first. Version 6.1 is then split into
 * WIN7 or WIN7SP1 by build, and everything else, including 6.2, is reported as WIN10.
 */
using Microsoft.Win32;
using System;

namespace Shared.Util.Helper
{
    public enum WinVersion
    {
        WIN7,
        WIN7SP1,
        WIN10,
        WIN11
    }

    public class SysInfoHelper
    {
        private static bool IsWin11()
        {
            try
            {
                using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
                if (key == null) return false;
                // Builds from 22000 upward count as Windows 11; a missing key, a non-numeric or
                // non-string value, or any exception yields false.
                if (int.TryParse((string)key.GetValue("CurrentBuild"), out int buildNumber))
                    return buildNumber >= 22000;
                return false;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// 获取系统版本
        /// </summary>
        public static WinVersion GetVersionOS()
        {
            if (IsWin11()) return WinVersion.WIN11;
            if (Environment.OSVersion.Version.Major.ToString() == "6")
            {
                if (Environment.OSVersion.Version.Minor.ToString() == "1")
                {
                    // Build 7601 is SP1; 7600 and any other 6.1 build map to plain WIN7.
                    if (Environment.OSVersion.Version.Build.ToString() == "7600")
                    {
                        return WinVersion.WIN7;
                    }
                    else if (Environment.OSVersion.Version.Build.ToString() == "7601")
                    {
                        return WinVersion.WIN7SP1;

                    }
                    else
                    {
                        return WinVersion.WIN7;
                    }

                }
                else if (Environment.OSVersion.Version.Minor.ToString() == "2")
                {
                    return WinVersion.WIN10;
                }

            }
            return WinVersion.WIN10;
        }
       
    }

}
