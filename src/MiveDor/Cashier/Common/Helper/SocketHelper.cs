/*
 * Checks whether a TCP endpoint accepts a connection within about two seconds and returns the
 * result without keeping the connection open.
 */
using System.Net.Sockets;

using NLog;

namespace MiveDor.Cashier.Common.Helper;

public class SocketHelper
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();


    /// <summary>
    /// 检查socket连接
    /// </summary>
    /// <param name="ipString"></param>
    /// <param name="port"></param>
    /// <returns></returns>
    public static bool CheckSocketConnect(string ipString, int port)
    {
        var isConnected = false;
        var tcpClient = new TcpClient
        {
            SendTimeout = 1000
        };
        //解析IP地址
        var ip = System.Net.IPAddress.Parse(ipString);
        //Port 端口号
        try
        {
            // WaitOne returns after 2000 ms even if the connect is still pending, so Connected
            // reports whether it finished in time. A timeout does not throw.
            tcpClient.BeginConnect(ip, port, null, null).AsyncWaitHandle.WaitOne(2000, false);
            isConnected = tcpClient.Connected;
        }
        catch (Exception e)
        {
            _logger.Error(e, $"ip-{ipString} port-{port}连接服务器失败");
            return false;
        }

        tcpClient.Close();

        return isConnected;
    }
}
