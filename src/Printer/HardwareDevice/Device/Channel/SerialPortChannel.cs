/*
 * Runs a printer's serial link over an RJCP SerialPortStream configured from SerialPortConnect.
 * The constructor rejects a null config or a port that does not exist and applies the settings;
 * ConnectAsync then opens the port with retries, waiting after a recent close, and attaches the
 * receive handler. Received bytes are appended to a bounded buffer under _readWriteLock, and each
 * chunk is also raised through DataReceived; ReadAll drains that buffer. Writes are serialized by
 * the base class's semaphore, and any failed open replaces the stream with a freshly configured
 * one.
 */
using static HardwareDevice.Core.WaringNotice;
using HardwareDevice.Interface;
using Printer.HardwareDevice.Common.Constant;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.HardwareDevice.WindosAPI;
using Printer.HardwareDevice.WindosAPI.Enums;
using RJCP.IO.Ports;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Channel
{
    public class SerialPortChannel : ChannelBase, ICommunicationChannel, IDisposable, ISerialPort
    {
        private SerialPortStream _serialPort = new SerialPortStream();
        private readonly SerialPortConnect _connect;
        private readonly object _readWriteLock = new object();
        /// <summary>
        /// The serial event callback and ReadAll share this buffer. It is touched only under
        /// _readWriteLock, and its size never exceeds _bufferSize.
        /// </summary>
        private readonly List<byte> _bufferList = new List<byte>(); //接收数据缓存
        /// <summary>
        /// MinValue means the first ConnectAsync never waits.
        /// </summary>
        private DateTime _lastCloseTime = DateTime.MinValue; // 记录上次关闭时间
        public event EventHandler<DeviceDataReceivedEventArgs> DataReceived;

        private const int DefaultBufferSize = 1024; // 默认缓冲区大小
        private int _bufferSize;

        /// <summary>
        /// Mirrors _bufferList.Count so that BytesToRead can be read without taking the lock.
        /// </summary>
        private int _bytesToRead;

        public int BytesToRead => _bytesToRead;
        /// <summary>
        /// 串口是否已经开启
        /// </summary>
        public bool IsConnected => _serialPort.IsOpen;

        public SerialPortChannel(SerialPortConnect config) : base(config)
        {

            if (config == null)
            {
                throw new ArgumentNullException(nameof(config), "SerialPortConnect不能为null");
            }

            _connect = config;

            if (!SerialPortHelper.IsComExists(config.PortName))
            {
                throw new ArgumentException($@"串口 {_connect.PortName} 不存在，请检查配置。", nameof(config.PortName));
            }
            SerialPortInit();

        }


        private void SerialPortInit()
        {
            _bufferSize = _connect.ReadBufferSize > 0 ? _connect.ReadBufferSize : DefaultBufferSize;

            _serialPort.PortName = _connect.PortName;
            _serialPort.BaudRate = _connect.BaudRate;
            // WriteTimeout and DataBits are set only when positive; otherwise the stream keeps its
            // own defaults.
            if (_connect.WriteTimeout > 0)
            {
                _serialPort.WriteTimeout = _connect.WriteTimeout;
            }
            _serialPort.StopBits = StopBits.One;
            if (_connect.DataBits > 0)
            {
                _serialPort.DataBits = _connect.DataBits;
            }
            _serialPort.Parity = (Parity)_connect.Parity;
            // Parity and Handshake are cast straight from the config's integers. With no
            // handshake, the RTS and DTR lines are raised; with a handshake, it is set and those
            // lines are left as they were.
            if ((Handshake)_connect.Handshake == Handshake.None)
            {
                _serialPort.RtsEnable = true;
                _serialPort.DtrEnable = true;

            }
            else
            {
                _serialPort.Handshake = (Handshake)_connect.Handshake;
            }
        }

        public async Task<bool> ConnectAsync()
        {
            if (IsConnected)
            {
                return true;
            }
            // 串口关闭后，需要延迟一段时间再重新打开
            if ((DateTime.Now - _lastCloseTime).TotalMilliseconds < 2000)
            {
                // The wait is a fixed 1000 ms, not the rest of the 2000 ms. A close 1500 ms ago
                // gives 2500 ms between the close and the first open.
                await Task.Delay(1000);
            }

            // Each failure costs RetryDelay, including the last. A RetryCount of zero returns
            // false without opening.
            for (int i = 0; i < _connect.RetryCount; i++)
            {
                if (await OpenAsync())
                {
                    _logger.Warn($"串口{_connect.PortName}连接成功，波特率：{_connect.BaudRate}");
                    return true;
                }
                _logger.Warn($"串口{_connect.PortName}连接失败，波特率：{_connect.BaudRate}正在重试... ({i + 1}/{_connect.RetryCount})");
                await Task.Delay(_connect.RetryDelay);
            }
            return false;
        }

        private Task<bool> OpenAsync()
        {
            var isConnect = SafeOpenPort();
            if (!isConnect)
            {
                return Task.FromResult(false);
            }
            // Removing the handler before adding it keeps repeated opens from attaching it twice.
            _serialPort.DataReceived -= OnSerialPortDataReceived;
            _serialPort.DataReceived += OnSerialPortDataReceived;
            return Task.FromResult(isConnect);
        }

        private bool SafeOpenPort()
        {
            try
            {
                bool isOpen;
                try
                {
                    // Reading IsOpen on a disposed stream throws; that is taken as the cue to
                    // build a new stream and open it instead.
                    isOpen = _serialPort.IsOpen;
                }
                catch (ObjectDisposedException)
                {
                    _logger.Warn("SerialPort已被释放，重新创建实例");
                    ReInitSerialPort();
                    isOpen = false;
                }

                if (isOpen)
                {
                    return true;
                }
                _serialPort.Open();
                return _serialPort.IsOpen;
            }
            catch (UnauthorizedAccessException)
            {
                // After any open failure, ReInitSerialPort disposes and rebuilds the stream, so
                // the next retry in ConnectAsync starts from a new configured instance.
                _logger.Error($"串口{_serialPort?.PortName}被占用");
                ReInitSerialPort(); // 端口占用时也需要重建
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"SafeOpenPort: 打开串口{_serialPort?.PortName}失败:{ex.Message}");
                ReInitSerialPort(); // 发生异常时也需要重建
                return false;
            }
        }

        private void ReInitSerialPort()
        {
            try
            {
                // Exceptions while disposing the old stream are swallowed so the rebuild always
                // goes on. SerialPortInit gives the new stream the same settings.
                _serialPort?.Dispose();
            }
            catch { /* 忽略释放时的异常 */ }

            _serialPort = new SerialPortStream();
            SerialPortInit();
        }
        /// <summary>
        /// 立即清空发送缓冲区
        /// </summary>
        public void DiscardOutBuffer()
        {
            if (IsConnected)
                _serialPort.DiscardOutBuffer();
        }

        /// <summary>
        /// 串口DataReceiveHanlde
        /// </summary>
        private void OnSerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (_serialPort.BytesToRead <= 0)
                return;

            byte[] receiveBytes;
            lock (_readWriteLock)
            {
                var byteToRead = _serialPort.BytesToRead;
                // Checked again inside the lock, since another read may have drained the port
                // between the two checks.
                if (byteToRead == 0)
                {
                    return;
                }

                receiveBytes = new byte[byteToRead];
                _serialPort.Read(receiveBytes, 0, byteToRead);

                // Overflow rule, with _bufferSize 1024: holding 1000 bytes and receiving 100
                // clears the buffer first, so it ends with the 100 new bytes. A single chunk of
                // 2000 clears the buffer and is itself dropped with a warning.
                if (_bufferList.Count + receiveBytes.Length > _bufferSize)
                {
                    _bufferList.Clear();
                    _bytesToRead = 0;
                }
                if (receiveBytes.Length <= _bufferSize)
                {
                    _bufferList.AddRange(receiveBytes);
                    _bytesToRead = _bufferList.Count;
                }
                else
                {
                    var desc = $"单次接收的数据[{receiveBytes.Length} bytes]超过了缓冲区大小[{_bufferSize} bytes]，本次数据将被抛弃，请适当加大缓冲区大小";
                    _logger.Warn(desc);
                }
            }

            try
            {
                // Raised after the lock is released, so a slow handler does not hold up ReadAll.
                // The handler gets the chunk just read, even when that chunk was too large for the
                // buffer.
                DataReceived?.Invoke(this, new DeviceDataReceivedEventArgs(this, receiveBytes, DateTime.Now));
            }
            catch(Exception ex)
            {
                // Handler exceptions are logged and passed to NoticeMSgAsync rather than escaping
                // the event callback.
                _logger.Error(ex, "DataReceived 事件处理时发生异常");
                NoticeMSgAsync.Invoke($"DataReceived事件处理时发生异常:{ex.Message}");
            }
        }


        public byte[] ReadAll()
        {
            lock (_readWriteLock)
            {
                // Returns a copy and resets the count; an empty buffer gives an empty array.
                var data = _bufferList.ToArray();
                _bufferList.Clear();
                _bytesToRead = 0;
                return data;
            }
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void CloseConnect()
        {
            if (_serialPort == null)
            {
                return;
            }
            try
            {
                _serialPort.Close();
                // ConnectAsync uses this close time for its reopen delay. It is recorded only when
                // Close does not throw.
                _lastCloseTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "关闭串口失败" + ex.Message);
            }
            finally
            {
                // The handler is detached even when Close throws; OpenAsync attaches it again on
                // the next connect.
                _serialPort.DataReceived -= OnSerialPortDataReceived;
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data">指令</param>
        /// <returns></returns>
        public async Task<bool> SendAsync(byte[] data)
        {
            return await SendAsync(data, data.Length);
        }

        public Task<bool> SendAsync(byte[] data,int len)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (len < 0 || len > data.Length) throw new ArgumentOutOfRangeException(nameof(len));

            // Unlike the Argox channel, which returns false, a closed port throws
            // InvalidOperationException.
            if (!IsConnected)
            {
                throw new InvalidOperationException("串口未连接，请先连接设备。");
            }
            if (_serialPort == null)
            {
                throw new InvalidOperationException("串口未初始化，请检查配置。");
            }

            return SendDataAsync(data, len);
        }

        protected override async Task<bool> SendDataAsync(byte[] data,int len)
        {
            await _semaphore.WaitAsync();
            try
            {
                // Only the first len bytes go out. A write error or timeout is logged and reported
                // as false.
                await _serialPort.WriteAsync(data, 0, len);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $@"串口发送数据出错: {ex.Message},data={data}");
                return false;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public void Dispose()
        {
            CloseConnect();
        }
       
        public Task Init()
        {
            
            return Task.FromResult(0);
        }
        
        
    }
}
