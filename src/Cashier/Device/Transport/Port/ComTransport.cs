/*
 * Serial-port transport that opens a System.IO.Ports port from PortParam, collects incoming bytes
 * in a shared list and raises OnDataReceived. It has two receive modes. With a positive
 * ReadIntervalMillisecond, chunks pile up and one event fires after the line has been quiet for
 * that long. Otherwise each chunk fires its own event and is also kept, up to the buffer size, for
 * ReadAll. The DataReceived handler, the delayed flush and ReadAll share the list under
 * lock(this).
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cashier.Common.Validation;
using Cashier.Device.Transport.Extensions;
using Cashier.Device.Transport.Model;
using Cashier.Device.Transport.Peripheral;
using Mapster;
using NLog;

namespace Cashier.Device.Transport.Port
{
    public class ComTransport : AbstractPort
    {
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();
        private const string LogTag = "<COMPort>";
        private SerialPort? _serialPort;
        private const int DefaultBufferSize = 1024;
        /// <summary>
        /// Capacity of _bufferList in immediate mode: ReadBufferSize if positive, else 1024.
        /// </summary>
        private int _bufferSize;
        /// <summary>
        /// Count of buffered bytes in immediate mode, reset by ReadAll; interval mode does not
        /// update it.
        /// </summary>
        private int _bytesToRead;
        private PortParam? _portParam;
        private int _readIntervalMillisecond;
        private readonly List<byte> _bufferList = new();

        private long _traceReceiveCounter = 1;

        private DateTime _traceLastReceiveTime = DateTime.MinValue;

        public override bool CanReceiveData => true;

        public override int BytesToRead => _bytesToRead;

        private CancellationTokenSource _cts = new();

        protected override bool OpenInternal(PeripheralType peripheralType = PeripheralType.None, PortParam? portParam = null)
        {
            _portParam = portParam;
            ValidationUtil.RequireNotNull(portParam, "请指定COM口参数");
            SerialPort.GetPortNames();
            if (SerialPortHelper.IsPortNameNotExists(portParam.PortName))
            {
                s_logger.Warn($"端口{portParam.PortName}不存在");
                return false;
            }
            // An existing SerialPort is reused with its original settings; a new one is built only
            // after CloseInternal has set the field to null.
            if (_serialPort == null)
            {
                _bufferSize = portParam.ReadBufferSize > 0 ? portParam.ReadBufferSize : DefaultBufferSize;

                _serialPort = new SerialPort(portParam.PortName, portParam.ComBaudRate, portParam.ComParity, portParam.ComDataBits, portParam.ComStopBits);
                s_logger.Info($"{LogTag}创建新COM口[{portParam.PortName} {portParam.ComBaudRate} {portParam.ComParity} {portParam.ComDataBits} {portParam.ComStopBits}]");
            }
            // This runs on every OpenInternal call, which is why SendData detaches the handler
            // before it reopens the port.
            _serialPort.DataReceived += _serialPort_DataReceived;

            _serialPort.Open();

            _readIntervalMillisecond = portParam.ReadIntervalMillisecond;
            s_logger.Info($"{LogTag}{portParam.PortName}已打开");

            return true;
        }

        /// <summary>
        /// Runs on the SerialPort event thread. It drains everything waiting in one read, then
        /// either appends it or applies the size rule, and then notifies at once or schedules a
        /// delayed flush.
        /// </summary>
        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (_serialPort == null || !_serialPort.IsOpen)
            {
                s_logger.Warn("<COMPort>已进入数据接收事件，但当前端口却未打开！非预期状态，程序中可能存在逻辑错误。");
                return;
            }

            byte[] buffer;
            lock (this)
            {
                var bytesToRead = _serialPort.BytesToRead;

                if (bytesToRead == 0)
                    return;
                buffer = new byte[bytesToRead];
                _serialPort.Read(buffer, 0, bytesToRead);

                if (_readIntervalMillisecond > 0)
                {
                    _bufferList.AddRange(buffer);
                }
                else
                {
                    // 加入到缓存后大于_bufferSize时清空原缓存
                    if (_bufferList.Count + buffer.Length > _bufferSize)
                    {
                        // Example with a size of 1024: 1000 bytes buffered plus 100 new ones makes
                        // 1100, so the old 1000 are dropped and the list restarts with the 100.
                        _bufferList.Clear();
                        if (s_logger.IsTraceEnabled)
                        {
                            s_logger.Trace($"{LogTag}数据超出了缓冲区大小，数据被截断。_bufferList.Count({_bufferList.Count}) + buffer.Length({buffer.Length}) > _bufferSize({_bufferSize})");
                        }
                    }

                    if (buffer.Length <= _bufferSize)
                    {
                        _bufferList.AddRange(buffer);
                        _bytesToRead = _bufferList.Count;
                    }
                    else
                    {
                        // A single chunk larger than the buffer is not stored, but the immediate
                        // event below still carries it.
                        s_logger.Warn($"{LogTag}单次接收的数据[{buffer.Length} bytes]超过了缓冲区大小[{_bufferSize} bytes]，本次数据将被抛弃，请适当加大缓冲区大小");
                    }
                }
            }

            // 尝试实现一次性获取到全部数据
            if (_readIntervalMillisecond > 0)
            {
                // Debounce with a 50 ms interval: chunks arrive at 0, 20 and 40 ms. Each cancels
                // the previous delay, so only the task started at 40 ms survives and emits all the
                // bytes at about 90 ms.
                _cts?.Cancel();
                _cts = new CancellationTokenSource();
                var token = _cts.Token;
                Task.Run(async () =>
                {

                    await Task.Delay(_readIntervalMillisecond, token);

                    // Catches a cancel that lands after the delay has finished, so a replaced task
                    // does not emit.
                    token.ThrowIfCancellationRequested();
                    var bufferListClone = new List<byte>();
                    lock (this)
                    {
                        // The list is copied and cleared under the lock, so chunks that arrive
                        // during notification start a fresh batch.
                        bufferListClone = _bufferList.Adapt<List<byte>>();
                        _bufferList.Clear();
                    }

                    NotifyDataReceivedAsync(new PortDataReceivedEventArgs
                    {
                        Data = bufferListClone.ToArray(),
                        DataString = DataEncoding.GetString(bufferListClone.ToArray())
                    });

                }, token);
            }
            else
                NotifyDataReceivedAsync(new PortDataReceivedEventArgs
                {
                    Data = buffer,
                    DataString = DataEncoding.GetString(buffer)
                });
        }

        protected override void CloseInternal()
        {
            // Only an open port is closed and set to null; a port that is already closed keeps its
            // instance for OpenInternal to reuse.
            if (_serialPort?.IsOpen == true)
            {
                _serialPort.Close();
                _serialPort.Dispose();

                if (s_logger.IsDebugEnabled)
                {
                    s_logger.Debug($"{LogTag}{_serialPort.PortName}已关闭");
                }
                _serialPort = null;
            }
        }

        public override void Custom(Action<object> operation)
        {
        }

        public override bool SendData(byte[] data)
        {
            if (IsOpen)
            {
                try
                {
                    // The open flag can be true while the underlying port is closed. The handler
                    // is removed first so that the reopen attaches it only once.
                    if (!_serialPort.IsOpen)
                    {
                        _serialPort.DataReceived -= _serialPort_DataReceived;
                        OpenInternal(PeripheralType.None, _portParam);
                    }
                    _serialPort.Write(data, 0, data.Length);
                    return true;
                }
                catch (Exception ex)
                {
                    s_logger.Error("发送串口数据失败", ex);
                    return false;
                }
            }
            return false;
        }

        public override bool SendData(string data)
        {
            return SendData(data, DataEncoding);
        }

        public override bool SendData(string data, Encoding encoding)
        {
            return SendData(encoding.GetBytes(data));
        }

        public override byte[] ReadAll()
        {
            // Returns everything buffered and resets both the list and _bytesToRead under the same
            // lock the receive handler uses.
            lock (this)
            {
                var result = _bufferList.ToArray();
                // 只要读取了，就清空缓存
                _bufferList.Clear();
                _bytesToRead = 0;
                return result;
            }
        }
    }
}
