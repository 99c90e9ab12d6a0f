/*
 * Maps a PortType to a new, unopened transport, which the caller then opens with a peripheral type
 * and port parameters. PortType.None and any unmapped value leave the switch and reach the
 * NotImplementedException.
 */
using Cashier.Common.Enums;
using Cashier.Device.Transport.Port;
using System;

namespace Cashier.Device.Transport
{
    public class DataTransportFactory
    {
        public static IDataTransport GetTransport(PortType portType)
        {
            switch (portType)
            {
                case PortType.SerialPort:
                    return new ComTransport();
                case PortType.Mock:
                    return new MockTransport();
                case PortType.USB:
                    return new UsbTransport();
                case PortType.Dll:
                    return new WinDriverTransport();
                // None is listed only so that it reaches the shared throw below, because no
                // transport exists for it.
                case PortType.None:
                    break;
                default:
                    break;
            }

            throw new NotImplementedException();
        }
    }
}
