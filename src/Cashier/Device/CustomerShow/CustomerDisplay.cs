/*
 * Declares the display modes for the customer screen, valued 0x00-0x04 with Chinese Description
 * labels, and serial-port parity choices valued 0-2.
 */
using Cashier.Device.Transport.Peripheral;
using Cashier.Infrastructure.ExceptionHandling;
using System.ComponentModel;

namespace Cashier.Device.CustomerShow;

/// <summary>
/// 显示类型
/// </summary>
public enum CustomerDisplayType
{
    [Description("清屏")]
    Clear = 0x00,

    [Description("单价")]
    Price = 0x01,

    [Description("总计")]
    Total = 0x02,

    [Description("收款")]
    Recive = 0x03,

    [Description("找零")]
    Change = 0x04,
}
/// <summary>
/// 串口校验类型
/// </summary>
public enum SerialPortCheckType
{
    无校验 = 0,
    奇校验 = 1,
    偶校验 = 2,
}
