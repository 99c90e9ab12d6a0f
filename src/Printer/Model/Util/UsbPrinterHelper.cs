using System.Text.RegularExpressions;

namespace Printer.Model.Util;

public static class UsbPrinterHelper
{
    /// <summary>
    /// Example: "VID_0416&amp;PID_5011#ABC123" gives ("0416", "5011", "ABC123"), Name being the serial number. No match gives
    /// three nulls.
    /// </summary>
    public static (string VID, string PID, string Name) GetUsbPrinter(string info)
    {
        var pattern = @"VID_(?<VID>[A-F0-9]+)&PID_(?<PID>[A-F0-9]+).*#(?<SerialNumber>[A-Za-z0-9&]+)";

        Match match = Regex.Match(info, pattern, RegexOptions.IgnoreCase);

        if (match.Success)
        {
            // The pattern has only named groups, so indices 1 and 2 are VID and PID.
            string vid = match.Groups[1].Value;
            string pid = match.Groups[2].Value;
            string sno = match.Groups["SerialNumber"].Value;
            return (vid, pid, sno);
        }
        else
        {
            return (null, null, null);
        }
    }
}
