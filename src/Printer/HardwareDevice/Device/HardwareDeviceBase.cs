/*
 * Base for devices that talk through a communication channel fixed at construction. Connection
 * state, connect, close and send all pass through to that channel, with guards on the connected
 * state. Connecting a device that is already connected returns false without calling the channel,
 * and closing a disconnected device does nothing.
 */
using NLog;
using Printer.HardwareDevice.Interface;

namespace Printer.HardwareDevice.Device
{
    public abstract class HardwareDeviceBase : IHardwareDevice
    {
        /// <summary>
        /// 通信通道，子类初始化后不可更改
        /// </summary>
        protected readonly ICommunicationChannel _channel;

        public abstract string DeviceId { get; }

        protected HardwareDeviceBase(ICommunicationChannel channel)
        {
            // A null channel throws here, so every other member can use _channel without a null
            // check.
            _channel = channel ?? throw new ArgumentNullException(nameof(channel));
        }

        /// <summary>
        /// 日志
        /// </summary>
        protected static readonly Logger _logger = LogManager.GetLogger("hardware");

        public bool IsConnected => _channel.IsConnected;

        /// <summary>
        /// 连接硬件
        /// </summary>
        public async Task<bool> ConnectAsync()
        {
            if (IsConnected)
            {
                // Already connected yields false, so a false result does not by itself mean the
                // device is offline.
                return false;
            }

            return await _channel.ConnectAsync();
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void CloseConnect()
        {
            if (!IsConnected)
            {
                return;
            }
            _channel.CloseConnect();
        }

        public async Task<bool> SendAsync(byte[] data)
        {
            // Passes the full length to the channel's checked overload, so the channel's
            // validation and any retry it performs apply here too.
            return await _channel.SendAsync(data, data.Length);
        }

        public ICommunicationChannel GetCommunicationChannel()
        {
            return _channel;
        }

        /// <summary>
        /// 向通信通道发送数据
        /// </summary>
        public async Task<bool> SendAsync(byte[] data, int len)
        {
            return await _channel.SendAsync(data, len);
        }
    }
}
