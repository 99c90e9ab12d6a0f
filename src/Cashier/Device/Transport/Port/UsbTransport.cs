/*
 * USB printer transport built on UsbOperation. Opening looks for a USB printer and links the first
 * port found. All sends end in SendData(byte[]), which passes the bytes and their length to
 * SendData2USB. Peripheral types other than label and receipt printers fail to open, and it never
 * raises OnDataReceived.
 */
using NLog;
using System;
using System.Text;
using Cashier.Common.Validation;
using libUsbContorl;

namespace Cashier.Device.Transport.Port
{
    public class UsbTransport : AbstractPort
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly UsbOperation _usbOperation = new();

        protected override bool OpenInternal(Peripheral.PeripheralType deviceType, Model.PortParam portParam)
        {
            if (IsPrinter(deviceType))
            {
                // Fails when no printer is found or the port count is zero or less. Otherwise
                // index 0 is linked, so with several printers only the first is used.
                if (!_usbOperation.FindUSBPrinter() || _usbOperation.USBPortCount <= 0)
                    return false;
                return _usbOperation.LinkUSB(0);
            }
            return false;
        }

        protected override void CloseInternal()
        {
            _usbOperation.CloseUSBPort();
        }

        public override bool SendData(byte[] data)
        {
            ValidationUtil.RequireNotNull(data, "发送的数据不能为空");
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug("<usb> send data:" + DataEncoding.GetString(data));
            }
            return _usbOperation.SendData2USB(data, data.Length);
        }

        public override bool SendData(string data)
        {
            ValidationUtil.RequireNotNull(data, "发送的数据不能为空");
            ValidationUtil.RequireNotNull(DataEncoding, "请指定默认字符编码");

            return SendData(DataEncoding.GetBytes(data));
        }

        public override bool SendData(string data, Encoding encoding)
        {
            ValidationUtil.RequireNotNull(encoding, "encoding参数不能为空");

            // The text is logged here, and SendData(byte[]) logs the encoded bytes again.
            _logger.Debug("<usb> send data:" + data);
            return SendData(encoding.GetBytes(data));
        }

        public override void Custom(Action<object> operation)
        {
        }

        private static bool IsPrinter(Peripheral.PeripheralType deviceType)
        {
            return deviceType == Peripheral.PeripheralType.LabelPrinter || deviceType == Peripheral.PeripheralType.ReceiptPrinter;
        }
    }
}
