/*
 * Talks to a network printer over raw TCP (port 9100 by default). It runs a background heartbeat
 * and sends print jobs and status probes over one shared socket. The heartbeat loop and both
 * status checks hold _socketLock around each send/receive pair, so each command's reply is read by
 * the code that sent it. Any heartbeat exception clears IsConnected and ends the loop. Close
 * cancels the heartbeat token and closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Printer.HardwareDevice.Common;
using Printer.HardwareDevice.Common.Constant;
using Printer.HardwareDevice.Model;
using Printer.HardwareDevice.WindosAPI.Enums;

namespace Printer.HardwareDevice.WindosAPI
{
    public class SocketClient
    {
        protected static readonly Logger _logger = LogManager.GetLogger("hardware");

        // 心跳参数
        private bool _isConnected = false;

        /// <summary>
        /// Created by SendHeartbeat on each connect; Close cancels it, disposes it and sets it to
        /// null.
        /// </summary>
        private CancellationTokenSource _heartbeatCts;

        private Task _heartbeatTask;

        private Socket clientSocket;

        private readonly object _socketLock = new object();

        private byte[] HEARTBEAT_PACKET =
            { 0x1D, 0x49, 0x01 }; // ESC/POS实时状态查询指令

        /// <summary>
        /// All three values are in milliseconds: a 5000 ms heartbeat interval, a 5000 ms send
        /// timeout, and a 3000 ms receive timeout.
        /// </summary>
        private readonly int _heartTime = 500 * 10;
        private readonly int _timeOut = 500 * 10;
        private readonly int _receiveTimeout = 300 * 10;

        public bool IsConnected => _isConnected;

        /// <summary>
        /// The address must be a numeric IPv4 literal. A host name makes IPAddress.Parse throw, and
        /// that exception is caught, so the method returns false.
        /// </summary>
        public bool OpenSocket(string address, int port = 9100)
        {
            try
            {
                IPEndPoint serverEndPoint = new IPEndPoint(IPAddress.Parse(address), port);

                clientSocket = new Socket(
                    AddressFamily.InterNetwork,
                    SocketType.Stream,
                    ProtocolType.Tcp)
                {
                    ReceiveTimeout = _receiveTimeout,
                    SendTimeout = _timeOut
                };

                clientSocket.Connect(serverEndPoint);
                // The heartbeat starts only after Connect succeeds; if Connect throws, no loop is
                // started.
                SendHeartbeat();
                _isConnected = true;
            }
            catch (Exception e)
            {
                _isConnected = false;
            }

            return this.IsConnected;
        }

        // 心跳任务
        private void SendHeartbeat()
        {
            _heartbeatCts = new CancellationTokenSource();
            var token = _heartbeatCts.Token;
            // Loops until the token is cancelled or any exception occurs. If the printer does not
            // answer, Receive times out after 3000 ms and throws, which marks the client
            // disconnected.
            Task.Run(() =>
                {
                    while (!token.IsCancellationRequested)
                    {
                        try
                        {
                            // 发送心跳并接收响应
                            lock (_socketLock)
                            {
                                clientSocket.Send(HEARTBEAT_PACKET);
                                clientSocket.Receive(new byte[100]);
                            }
                            // The sleep is outside the lock, so status checks can use the socket
                            // between beats.
                            Thread.Sleep(_heartTime);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex, "网络打印机心跳包异常");
                            _isConnected = false;
                            break;
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Returns true only when Send reports that every byte of data went out. If the socket was
        /// never opened, the exception is caught and false is returned.
        /// </summary>
        public bool SendPrintJob(byte[] data)
        {
            bool result = false;

            try
            {
                if (clientSocket.Send(data, data.Length, SocketFlags.None) != data.Length)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                // 发送异常
                _logger.Error(@"打印机发送数据失败: " + e.Message);
                result = false;
            }

            return result;
        }

        public void Close()
        {
            if (_heartbeatCts != null)
            {
                _heartbeatCts.Cancel();
                try
                {
                    _heartbeatTask?.Wait(); // 等待任务自然终止
                }
                catch (AggregateException)
                {
                    /* 忽略取消异常 */
                }

                _heartbeatCts.Dispose();
                _heartbeatCts = null;
                _heartbeatTask = null;
            }

            if (clientSocket != null)
            {
                // Only the socket is closed here; _isConnected keeps its last value.
                clientSocket.Close();
            }
        }

        /// <summary>
        /// Sends the paper-sensor command and hands only the first byte of the reply to the parser.
        /// </summary>
        public PrinterStatus CheckPaperSensorStatus()
        {
            try
            {
                var responseBuffer = new byte[100];
                lock (_socketLock)
                {
                    clientSocket.Send(SendCommand.PaperSensorCommand);
                    clientSocket.Receive(responseBuffer);
                }
                return SendCommand.ParsePaperSensorStatus(responseBuffer[0]);
            }
            catch (Exception e)
            {
                _logger.Error(e, @"探测异常");
            }

            // Returned for any exception, including a receive timeout.
            return PrinterStatus.UNKNOWN_ERROR;
        }

        /// <summary>
        /// Sends the status command and interprets only the first byte of the reply.
        /// </summary>
        public PrinterStatus CheckPrinterStatus()
        {
            try
            {
                var responseBuffer = new byte[100];
                int bytesReceived;
                lock (_socketLock)
                {
                    clientSocket.Send(SendCommand.Status);

                    bytesReceived = clientSocket.Receive(responseBuffer);
                }
                string response = Encoding.ASCII.GetString(responseBuffer, 0, bytesReceived);
                return SendCommand.ParseOfflineStatus(responseBuffer[0]);
            }
            catch (Exception e)
            {
                _logger.Error(e, @"探测异常");
            }

            return PrinterStatus.UNKNOWN_ERROR;
        }
    }
}
