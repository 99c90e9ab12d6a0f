// Stand-in for libUsbContorl (USB printer control library): only the members this program uses; it finds no USB printer.
namespace libUsbContorl
{
    /// <summary>Finds USB printers, links to one and sends it bytes. This build has no USB printer driver, so none is ever found.</summary>
    public class UsbOperation
    {
        /// <summary>Number of USB printers found by the last <see cref="FindUSBPrinter"/>.</summary>
        public int USBPortCount { get; private set; }

        /// <summary>Looks for USB printers; returns whether any was found (never, here).</summary>
        public bool FindUSBPrinter()
        {
            USBPortCount = 0;
            return false;
        }

        /// <summary>Links to the printer at the given index of the last search.</summary>
        public bool LinkUSB(int index)
        {
            return index >= 0 && index < USBPortCount;
        }

        /// <summary>Sends the first <paramref name="length"/> bytes: no printer is there, so nothing is sent and the answer is false.</summary>
        public bool SendData2USB(byte[] data, int length)
        {
            return false;
        }

        public void CloseUSBPort()
        {
        }
    }
}
