using Cashier.Common.Enums;
using Cashier.Device.Transport.Port;
using System;

namespace Cashier.Device.Transport
{
    /// <summary>
    /// Each call builds a new transport that is not yet open. Undefined and unlisted port types
    /// fall through to the NotImplementedException below.
    /// </summary>
    public class DataTransportFactory
    {
        public static IDataTransport GetTransport(PortType portType)
        {
            switch (portType)
            {
                case PortType.Com:
                    return new ComTransport();
                case PortType.Mock:
                    return new MockTransport();
                case PortType.Usb:
                    return new UsbTransport();
                case PortType.WinDriver:
                    return new WinDriverTransport();
                case PortType.Undefined:
                    break;
                default:
                    break;
            }

            throw new NotImplementedException();
        }
    }
}
