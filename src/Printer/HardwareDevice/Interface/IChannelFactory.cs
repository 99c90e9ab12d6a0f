/*
 * Builds a communication channel from a ConnectionConfiguration.
 */
using Printer.HardwareDevice.Paramter.Connect;

namespace Printer.HardwareDevice.Interface
{
    public interface IChannelFactory
    {
        ICommunicationChannel CreateChannel(ConnectionConfiguration config);
    }
}
