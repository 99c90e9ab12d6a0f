/*
 * P/Invoke bindings to a native electronic-scale SDK, loaded from a path under dll and called with
 * stdcall. The calls open a connection with a port name and baud rate, then run zero, tare,
 * net-weight and filter settings, read weight and tare into buffers the caller supplies, exchange
 * raw data, and disconnect. Each call returns an int status from the SDK.
 */
using System.Runtime.InteropServices;

namespace HardwareDevice.ImportDll
{
    /// <summary>
    /// 众期电子秤
    /// </summary>
    public class ZQEScaleDll
    {
        private const string dllname = @"dll/ZhongQi/ZQEBSDK.dll";

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_Connect(string strPort, int nBaudrate);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_Disconnect();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_SetNetWeight();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_SetZero();

        /// <summary>
        /// The managed name EB_SetClearTare binds to the native export EB_ClearTare.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall, EntryPoint = "EB_ClearTare")]
        public static extern int EB_SetClearTare();


        [DllImport(dllname, CallingConvention = CallingConvention.StdCall, EntryPoint = "EB_SetTare")]
        public static extern int EB_SetTare(double dTare);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_SetAnimal(int bOn);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_SetStable(int bOn);

        /// <summary>
        /// The caller allocates both byte arrays, and the native code writes the weight and tare
        /// text into them.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_GetWeight(byte[] pstrWeight, byte[] pstrTare);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int EB_GetWeight2(byte[] pstrWeight, byte[] pstrTare);


        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int SendData(byte[] psz, int nLen);


        /// <summary>
        /// Reads at most nLen bytes into psz, waiting up to nTimeout.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadData(byte[] psz, int nLen, int nTimeout);


        /// <summary>
        /// This overload shares the name ReadData but binds to EB_GetParameter through EntryPoint.
        /// It is told apart from the other ReadData by its two arguments.
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall, EntryPoint = "EB_GetParameter")]
        public static extern int ReadData(byte[] pstrParam, int type);
    }
}
