// Stand-in for RJCP.IO.Ports (RJCP.SerialPortStream): only the members this program calls.
namespace RJCP.IO.Ports
{
    public enum Parity
    {
        None = 0,
        Odd = 1,
        Even = 2,
        Mark = 3,
        Space = 4
    }

    public enum StopBits
    {
        One = 0,
        One5 = 1,
        Two = 2
    }

    /// <summary>Flow control; the flags combine.</summary>
    [Flags]
    public enum Handshake
    {
        None = 0,
        XOn = 1,
        Rts = 2,
        Dtr = 4
    }

    /// <summary>What kind of event DataReceived reports.</summary>
    public enum SerialData
    {
        Chars = 1,
        Eof = 2
    }

    public class SerialDataReceivedEventArgs : EventArgs
    {
        public SerialDataReceivedEventArgs(SerialData eventType)
        {
            EventType = eventType;
        }

        public SerialData EventType { get; }
    }
}
