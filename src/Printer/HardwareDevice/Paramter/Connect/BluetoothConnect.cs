/*
 * Bluetooth connection settings on top of the shared base: pairing state, a pairing attempt limit
 * (default 3), a PIN (default "0000") and a device discovery limit.
 */
namespace Printer.HardwareDevice.Paramter.Connect
{
    public class BluetoothConnect : ConnectionConfiguration
    {

        public BluetoothConnect() : base()
        {

        }
        public bool Authenticated { set; get; }

        public int MaxPairingCount { set; get; } = 3;

        public string Pin { set; get; } = "0000";

        /// <summary>
        /// 发现的最大设备数，如果设置为 0，则不限制
        /// </summary>
        public int MaxDevices { get; set; } = 10;
    }
}
