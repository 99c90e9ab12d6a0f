/*
 * Validates IPv4 text and pings an address; these are the checks DoUpload uses to decide whether a
 * scale can be reached.
 */
using System.Text.RegularExpressions;

namespace HardwareDevice.Factory.BarCode;

internal class NetUtil
{
    /// <summary>
    /// ipv4 regex
    /// </summary>
    public static readonly Regex RegexIp = new(@"^(25[0-5]|2[0-4]\d|1\d\d|[1-9]\d|\d)(\.(25[0-5]|2[0-4]\d|1\d\d|[1-9]\d|\d)){3}$");

    /// <summary>
    /// 是否是ip地址
    /// </summary>
    public static bool IsIp(string ip)
    {
        if (string.IsNullOrWhiteSpace(ip))
        {
            return false;
        }

        return RegexIp.IsMatch(ip);
    }

    /// <summary>
    /// ping
    /// </summary>
    /// <param name="ipOrHostName"></param>
    /// <param name="timeoutSeconds"></param>
    /// <returns></returns>
    public static bool Ping(string ipOrHostName, int timeoutSeconds = 3)
    {
        // Host names fail the IPv4 check and return false without being pinged.
        if (!IsIp(ipOrHostName))
        {
            return false;
        }

        using System.Net.NetworkInformation.Ping ping = new();
        // The timeout is turned into milliseconds, so DoUpload's value of 1 waits up to 1000 ms.
        return ping.Send(ipOrHostName, timeoutSeconds * 1000)?.Status == System.Net.NetworkInformation.IPStatus.Success;
    }
}
