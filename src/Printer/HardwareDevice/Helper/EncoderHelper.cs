/*
 * Converts strings to bytes using a named code page, GB18030 by default, which is looked up on
 * every call. Bytes are turned back into text by UTF-8 decoding.
 */
using System.Text;
namespace Printer.HardwareDevice.Helper
{
    public class EncoderHelper
    {
        public const string GB18030 = "GB18030";

        public static System.Text.Encoding Encoding_GB18030 = System.Text.Encoding.GetEncoding("GB18030");



        public static byte[] GetBytes(string content, string name = GB18030)
        {
            return System.Text.Encoding.GetEncoding(name).GetBytes(content);
        }

        internal static object GetString(byte[] data)
        {
            return System.Text.Encoding.UTF8.GetString(data);
        }
    }
}
