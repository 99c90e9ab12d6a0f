/*
 * One row of the ARP table: an IPv4 address paired with its MAC address.
 */
namespace Printer.HardwareDevice.Helper
{
    public class ArpItem
    {
        public string Ip { get; set; }
        public string MacAddress { get; set; }
    }
}
