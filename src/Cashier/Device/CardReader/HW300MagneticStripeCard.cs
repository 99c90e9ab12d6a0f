/*
 * Declares P/Invoke bindings into the native HW300.dll for reading and writing the three magnetic
 * stripe tracks on a numbered port with a timeout. Both calls use stdcall and pass strings as
 * ANSI. ReadCard takes a caller-allocated StringBuilder and a ref int length for each track.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Cashier.Device.CardReader
{
    public class HW300MagneticStripeCard
    {
        //Track1+Track2+Track3
        [DllImport("HW300.dll", EntryPoint = "ReadCard", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadCard(
        int portnumber, int tracknumber, int timeout,
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder track1, ref int track1len,
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder track2, ref int track2len,
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder track3, ref int track3len
        );

        /// <summary>
        /// WriteCard takes each track as a plain string with an explicit length, so callers supply
        /// every length themselves.
        /// </summary>
        [DllImport("HW300.dll", EntryPoint = "WriteCard", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteCard(int portnumber, int timeout, string track1,
    int track1len,
    string track2,
    int track2len,
    string track3,
    int track3len);
    }
}
