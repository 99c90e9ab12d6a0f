/*
 * Callback that receives barcode scale progress as BarCodeProgressEventArgs.
 */
using HardwareDevice.Model;

namespace HardwareDevice.Interface
{
    public interface IBarcodeProcess
    {
        void NotifyProcess(BarCodeProgressEventArgs args);
    }
}
