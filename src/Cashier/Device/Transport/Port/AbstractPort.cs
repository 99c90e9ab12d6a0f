/*
 * Base for the transports: Open and Close keep the open flag and hand the device work to
 * OpenInternal and CloseInternal, which subclasses implement. Subclasses raise OnDataReceived
 * through NotifyDataReceivedAsync. It runs the handlers synchronously on the caller's thread and
 * logs, rather than rethrows, any handler exception. By default a port cannot receive data, has
 * zero bytes waiting, and throws from ReadAll.
 */
using NLog;
using Cashier.Device.Transport.Peripheral;
using System;
using System.Text;
using Cashier.Device.Transport.Model;
using DataReceivedEventHandler = Cashier.Device.Transport.Model.DataReceivedEventHandler;

namespace Cashier.Device.Transport.Port
{
    public abstract class AbstractPort : IDataTransport
    {
        /// <summary>
        /// This is static, so opening is serialized across every port instance and not just this
        /// one.
        /// </summary>
        private static readonly object s_locker = new();
        private bool _isOpen;

        public virtual int BytesToRead => 0;
        public bool IsOpen => _isOpen;

        public event DataReceivedEventHandler? OnDataReceived;

        public bool Open(PeripheralType peripheralType = PeripheralType.None, PortParam? portParam = null)
        {
            // A port that is already open returns true without calling OpenInternal again, so new
            // parameters have no effect until Close.
            if (_isOpen)
                return true;

            lock (s_locker)
            {
                _isOpen = OpenInternal(peripheralType, portParam);
                return _isOpen;
            }
        }

        protected abstract bool OpenInternal(PeripheralType peripheralType = PeripheralType.None, PortParam? portParam = null);

        public virtual bool CanReceiveData => false;

        public void Close()
        {
            // CloseInternal runs only for an open port, but the flag is reset either way.
            if (_isOpen)
                CloseInternal();
            _isOpen = false;
        }

        protected abstract void CloseInternal();

        public abstract void Custom(Action<object> operation);

        public abstract bool SendData(byte[] data);

        public abstract bool SendData(string data);

        public abstract bool SendData(string data, Encoding encoding);

        public Encoding DataEncoding { get; set; } = Encoding.UTF8;

        protected void NotifyDataReceivedAsync(PortDataReceivedEventArgs eventArgs)
        {
            var handler = OnDataReceived;

            if (handler != null)
            {
                try
                {
                    handler.Invoke(this, eventArgs);
                }
                catch (Exception ex)
                {
                    LogManager.GetCurrentClassLogger().Error(ex, "处理串口数据事件时出错");
                }
            }
        }

        public virtual byte[] ReadAll()
        {
            throw new NotImplementedException();
        }
    }
}
