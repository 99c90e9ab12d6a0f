/*
 * A device identified by DeviceId that connects, closes, sends bytes and exposes its underlying
 * communication channel.
 */
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Interface
{
    public interface IHardwareDevice
    {
        string DeviceId { get; }

        Task<bool> ConnectAsync();

        void CloseConnect();

        Task<bool> SendAsync(byte[] data);

        Task<bool> SendAsync(byte[] data, int len);

        ICommunicationChannel GetCommunicationChannel();
    }
}
