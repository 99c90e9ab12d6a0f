/*
 * Printer transport that drives a Windows printer through the TSCSDK driver object, selected by
 * PortParam.PortName. Every operation goes through SpecifyHandler, which runs the action only when
 * the peripheral type given at open is a label or receipt printer and otherwise throws
 * NotImplementedException. Opening creates a fresh driver, checks driver_status and then calls
 * openport. Sends go to sendcommandNOCRLF, string sends being encoded to bytes first, and Custom
 * hands the driver object to the caller's code.
 */
using System;
using Cashier.Common.Validation;
using Cashier.Device.Transport.Model;
using Cashier.Device.Transport.Peripheral;

namespace Cashier.Device.Transport.Port
{
    public class WinDriverTransport : AbstractPort
    {
        private TSCSDK.driver? _tsplDriver;
        private PeripheralType _peripheralType;

        private PortParam? _portParam;

        protected override bool OpenInternal(PeripheralType peripheralType, PortParam? portParam)
        {
            // These are stored before SpecifyHandler runs because both the printer check and the
            // parameter null check read these fields.
            _peripheralType = peripheralType;
            _portParam = portParam;
            return SpecifyHandler(() =>
            {
                _tsplDriver = new TSCSDK.driver();

                ValidationUtil.RequireNotEmpty(_portParam.PortName, "打印机名称不能为空");
                // && short-circuits, so openport runs only when driver_status returns true.
                return _tsplDriver.driver_status(_portParam.PortName) && _tsplDriver.openport(_portParam.PortName);
            });
        }

        protected override void CloseInternal()
        {
            SpecifyHandler(() =>
            {
                ValidationUtil.RequireNotNull(_portParam, "端口参数不能为空");

                _tsplDriver.closeport();
                return true;
            });
        }

        public override bool SendData(byte[] data)
        {
            return SpecifyHandler(() =>
            {
                return _tsplDriver.sendcommandNOCRLF(data);
            });
        }

        public override bool SendData(string data)
        {
            ValidationUtil.RequireNotNull(data, "发送的数据不能为空");
            ValidationUtil.RequireNotNull(DataEncoding, "请指定默认字符编码");

            var buffer = DataEncoding.GetBytes(data);
            return SendData(buffer);
        }

        public override bool SendData(string data, System.Text.Encoding encoding)
        {
            ValidationUtil.RequireNotNull(data, "发送的数据不能为空");
            ValidationUtil.RequireNotNull(encoding, "请指定默认字符编码");

            return SendData(encoding.GetBytes(data));
        }

        public override void Custom(Action<object> operation)
        {
            SpecifyHandler(() =>
            {
                // The callback receives the driver typed as object and must cast it to make driver
                // calls.
                operation.Invoke(_tsplDriver);
                return true;
            });
        }

        private T SpecifyHandler<T>(Func<T> printerAction)
        {
            if (IsPrinter())
            {
                ValidationUtil.RequireNotNull(_portParam, "端口参数不能为空");
                return printerAction();
            }
            throw new NotImplementedException();
        }

        private bool IsPrinter()
        {
            return _peripheralType == PeripheralType.LabelPrinter || _peripheralType == PeripheralType.ReceiptPrinter;
        }
    }
}
