/*
 * Tests whether a TCP connection to an IP address and port can be opened within a short wait.
 */
using NLog;
using System.Net;
using System.Net.Sockets;

namespace HardwareDevice.Factory.BarCode;

internal class SocketHelper
{
    /// <summary>
    /// 静态日志对象
    /// </summary>
    private static readonly Logger _logger = LogManager.GetLogger("hardware");

    /// <summary>
    /// 检查socket连接
    /// </summary>
    /// <param name="ipString"></param>
    /// <param name="port"></param>
    /// <returns></returns>
    public static bool CheckSocketConnect(string ipString, int port)
    {
        try
        {
            using TcpClient tc = new();
            tc.SendTimeout = 1000;
            var ip = IPAddress.Parse(ipString);
            // This waits up to 2 seconds for the connect. Connected then shows whether it
            // finished, and disposing the client closes the connection.
            tc.BeginConnect(ip, port, null, null).AsyncWaitHandle.WaitOne(2 * 1000);
            return tc.Connected;
        }
        catch (Exception e)
        {
            // A non-IP string makes IPAddress.Parse throw, and that case ends here too, returning
            // false.
            _logger.Error(e, $"ip-{ipString} port-{port}连接服务器失败");
            return false;
        }
    }
}
