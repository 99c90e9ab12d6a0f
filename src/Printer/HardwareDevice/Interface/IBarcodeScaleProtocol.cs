/*
 * Barcode scale protocol steps: initialize, validate, save content with a chosen encoding, upload
 * to an ip and port with a full-sync flag, and test the connection.
 */
using System.Text;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Interface
{
    public interface IBarcodeScaleProtocol
    {
        void Init();

        bool Validate();

        Task SaveFileAsync(string path, string content, Encoding encoding);

        Task<bool> UploadAsync(string ip, int port, bool fullSync);

        Task<bool> TestConnectAsync(string ip, int port);
    }
}
