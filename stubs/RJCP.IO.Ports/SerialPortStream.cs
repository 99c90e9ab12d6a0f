// Stand-in for RJCP.IO.Ports (RJCP.SerialPortStream): only the members this program calls; the work is handed on to System.IO.Ports.
using SysPorts = System.IO.Ports;

namespace RJCP.IO.Ports
{
    /// <summary>A serial port as a Stream, run by System.IO.Ports.SerialPort underneath.</summary>
    public class SerialPortStream : Stream
    {
        private SysPorts.SerialPort _port = new SysPorts.SerialPort();
        private Handshake _handshake = Handshake.None;

        /// <summary>Raised on a thread-pool thread when bytes arrive.</summary>
        public event EventHandler<SerialDataReceivedEventArgs> DataReceived;

        public SerialPortStream()
        {
            _port.DataReceived += (s, e) =>
                DataReceived?.Invoke(this, new SerialDataReceivedEventArgs(e.EventType == SysPorts.SerialData.Eof ? SerialData.Eof : SerialData.Chars));
        }

        /// <summary>The serial ports this machine has, such as COM3.</summary>
        public static string[] GetPortNames() => SysPorts.SerialPort.GetPortNames();

        public string PortName { get => Port.PortName; set => Port.PortName = value; }
        public int BaudRate { get => Port.BaudRate; set => Port.BaudRate = value; }
        public int DataBits { get => Port.DataBits; set => Port.DataBits = value; }
        public bool RtsEnable { get => Port.RtsEnable; set => Port.RtsEnable = value; }
        public bool DtrEnable { get => Port.DtrEnable; set => Port.DtrEnable = value; }
        public override int WriteTimeout { get => Port.WriteTimeout; set => Port.WriteTimeout = value; }

        public Parity Parity
        {
            get => (Parity)(int)Port.Parity;
            set => Port.Parity = (SysPorts.Parity)(int)value; // same values: None, Odd, Even, Mark, Space
        }

        public StopBits StopBits
        {
            get => Port.StopBits switch { SysPorts.StopBits.OnePointFive => StopBits.One5, SysPorts.StopBits.Two => StopBits.Two, _ => StopBits.One };
            set => Port.StopBits = value switch { StopBits.One5 => SysPorts.StopBits.OnePointFive, StopBits.Two => SysPorts.StopBits.Two, _ => SysPorts.StopBits.One };
        }

        /// <summary>Flow control. Dtr keeps DTR raised, as System.IO.Ports has no DTR/DSR handshake.</summary>
        public Handshake Handshake
        {
            get => _handshake;
            set
            {
                _handshake = value;
                var xon = value.HasFlag(Handshake.XOn);
                var rts = value.HasFlag(Handshake.Rts);
                Port.Handshake = rts && xon ? SysPorts.Handshake.RequestToSendXOnXOff
                    : rts ? SysPorts.Handshake.RequestToSend
                    : xon ? SysPorts.Handshake.XOnXOff
                    : SysPorts.Handshake.None;
                if (value.HasFlag(Handshake.Dtr)) Port.DtrEnable = true;
            }
        }

        /// <summary>Whether the port is open; throws ObjectDisposedException once disposed.</summary>
        public bool IsOpen => Port.IsOpen;

        public int BytesToRead => Port.IsOpen ? Port.BytesToRead : 0;

        public void Open() => Port.Open();

        /// <summary>Closes the port; unlike Dispose it can be opened again.</summary>
        public new void Close()
        {
            if (Port.IsOpen) Port.Close();
        }

        public void DiscardOutBuffer() => Port.DiscardOutBuffer();

        public override int Read(byte[] buffer, int offset, int count) => Port.BaseStream.Read(buffer, offset, count);

        public override void Write(byte[] buffer, int offset, int count) => Port.BaseStream.Write(buffer, offset, count);

        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) =>
            Port.BaseStream.WriteAsync(buffer, offset, count, cancellationToken);

        public override void Flush() => Port.BaseStream.Flush();

        public override bool CanRead => _port != null && _port.IsOpen;
        public override bool CanWrite => _port != null && _port.IsOpen;
        public override bool CanSeek => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();

        /// <summary>Closes the port and releases it; IsOpen then throws ObjectDisposedException.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _port != null)
            {
                _port.Dispose();
                _port = null;
            }
            base.Dispose(disposing);
        }

        private SysPorts.SerialPort Port => _port ?? throw new ObjectDisposedException(nameof(SerialPortStream));
    }
}
