/*
 * Contract for a byte link to a peripheral: open it with a peripheral type and port settings, send
 * bytes or text, and get incoming data from ReadAll or the OnDataReceived event. Custom runs any
 * operation outside that surface.
 */
using Cashier.Device.Transport.Model;
using DataReceivedEventHandler = Cashier.Device.Transport.Model.DataReceivedEventHandler;
using Cashier.Device.Transport.Peripheral;
using System.Text;

namespace Cashier.Device.Transport;

public interface IDataTransport
{
    #region 属性与方法
    Encoding DataEncoding { get; set; }
    int BytesToRead { get; }
    bool IsOpen { get; }
    /// <summary>
    /// Both arguments are optional, defaulting to PeripheralType.None and a null PortParam.
    /// </summary>
    bool Open(PeripheralType peripheralType = PeripheralType.None, PortParam portParam = null);
    void Close();
    bool SendData(byte[] data);
    bool SendData(string data);
    bool SendData(string data, Encoding encoding);
    bool CanReceiveData { get; }//端口可读属性
    #endregion

    #region 事件
    event DataReceivedEventHandler OnDataReceived;

     byte[] ReadAll();
    #endregion

    /// <summary>
    /// 自定义操作
    /// </summary>
    /// <param name="operation"></param>
    void Custom(Action<object> operation);
}
