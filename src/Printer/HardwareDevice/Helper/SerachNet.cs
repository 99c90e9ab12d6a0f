/*
 * Finds printers on the local network by MAC address prefix. Find first pings every host of the
 * subnet, then runs arp -a and parses each line into an IP and MAC pair. It keeps the IPs whose
 * MAC starts with one of the given prefixes. The sweep is awaited before the ARP table is read, so
 * the hosts it contacted are in the table when the command runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Net;

namespace Printer.HardwareDevice.Helper
{
    public static class SerachNet
    {
        /// <summary>
        /// 获取指定打印机IP列表
        /// </summary>
        /// <returns></returns>
        public static async Task<List<string>> Find(string[] printerMacPrefixes)
        {
            await PingSubnetAsync();
            var arpResult = await GetArpResultAsync();
            List<string> ips = new List<string>();
            foreach (var item in arpResult)
            {
                if (IsLikelyPrinter(item.MacAddress, printerMacPrefixes))
                {
                    ips.Add(item.Ip);
                }
            }
            return ips;
        }

        /// <summary>
        /// 触发网段 ping
        /// </summary>
        /// <returns></returns>
        public static async Task PingSubnetAsync()
        {
            // Takes this host's first IPv4 address and keeps its first three octets, so a.b.c.d
            // gives a.b.c. First throws InvalidOperationException when the host has no IPv4
            // address.
            string subnet = string.Join(".",
                Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .First(ip => ip.AddressFamily == AddressFamily.InterNetwork)
                    .GetAddressBytes().Take(3)
            );

            // Creates one task for each host from 1 to 254, each with a 200 ms timeout. Replies
            // are not read and every exception is swallowed; only the act of contacting each host
            // matters.
            var tasks = Enumerable.Range(1, 254).Select(i =>
                Task.Run(() =>
                {
                    try
                    {
                        using var ping = new Ping();
                        ping.Send($"{subnet}.{i}", 200);
                    }
                    catch { }
                })
            );

            // Task.WhenAll enumerates the lazy Select, and that enumeration is what starts the 254
            // tasks.
            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// 获取Arp列表
        /// </summary>
        /// <returns></returns>
        public static async Task<List<ArpItem>> GetArpResultAsync()
        {
            List<ArpItem> arpItems = new List<ArpItem>();
            // Redirecting standard output requires UseShellExecute to be false.
            var psi = new ProcessStartInfo("arp", "-a")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var proc = Process.Start(psi);
            string output = await proc.StandardOutput.ReadToEndAsync();
            foreach (var line in output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The pattern looks for a dotted IPv4 address, then a run of hex digits and
                // dashes, then a word. Lines without that shape are skipped.
                var match = Regex.Match(line, @"(\d+\.\d+\.\d+\.\d+)\s+([0-9a-f-]+)\s+(\w+)", RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    // The MAC is upper-cased here, although the prefix check ignores case anyway.
                    var arpItem = new ArpItem
                    {
                        Ip = match.Groups[1].Value,
                        MacAddress = match.Groups[2].Value.ToUpper()
                    };
                    arpItems.Add(arpItem);
                }
            }
            return arpItems;
        }

        /// <summary>
        /// 判断是否是打印机mac地址
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        private static bool IsLikelyPrinter(string mac, string[] printerMacPrefixes)
        {
            // A null prefix array throws here. An empty array matches nothing, and an empty prefix
            // string matches every MAC.
            foreach (var prefix in printerMacPrefixes)
            {
                if (mac.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
