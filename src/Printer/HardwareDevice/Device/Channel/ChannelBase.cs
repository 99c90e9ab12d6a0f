/*
 * Shared base for the printer communication channels. It holds the connection settings, a shared
 * logger, and a one-slot semaphore that subclasses take around each low-level write. It also has
 * helpers to trim a buffer to a requested length and to restart the Windows print spooler service.
 * Subclasses supply SendDataAsync, and InitCmd is an empty hook they may override.
 */
using NLog;
using Printer.HardwareDevice.Paramter.Connect;
using System.ServiceProcess;

namespace Printer.HardwareDevice.Device.Channel
{
    public abstract class ChannelBase
    {
        protected static readonly Logger _logger = LogManager.GetLogger("hardware");
        private readonly ConnectionConfiguration _connect;
        public ChannelBase(ConnectionConfiguration connection)
        {
            _connect = connection;
        }
        /// <summary>
        /// The initial and maximum count are both 1, so at most one SendDataAsync body runs at a
        /// time on a given channel instance.
        /// </summary>
        protected readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public virtual void InitCmd()
        {

        }

        protected abstract Task<bool> SendDataAsync(byte[] data, int len);

        /// <summary>
        /// The first len bytes of data: data itself when len is at least its length, otherwise a
        /// new array.
        /// </summary>
        protected static byte[] FirstBytes(byte[] data, int len)
        {
            if (len >= data.Length)
            {
                return data;
            }
            // Example: a 10-byte array with len 4 yields a new 4-byte array holding the first four
            // bytes.
            var payload = new byte[len];
            Array.Copy(data, payload, len);
            return payload;
        }

        public virtual void RecoverPrintService()
        {
            ServiceController printSpoolerService = new ServiceController("Spooler");

            // The service is started only when it is not already running. WaitForStatus without a
            // timeout blocks the calling thread until the service reports Running.
            if (printSpoolerService.Status != ServiceControllerStatus.Running)
            {
                printSpoolerService.Start();
                printSpoolerService.WaitForStatus(ServiceControllerStatus.Running);
            }
        }

    }
}
