/*
 * Serial-port settings for the campus payment terminal (port name, baud rate, port type, payment
 * type) plus a flag for leaving out goods details.
 */
using Cashier.Common.Enums;

namespace Cashier.Model.Obtarex;

/// <summary>
/// 校园支付终端的串口设置，以JSON保存
/// </summary>
public class SchoolPaySetting
{
    public string PortName { get; set; }

    public int ComBaudRate { get; set; }

    public PortType PortType { get; set; }

    public EduPayType EduPayType { get; set; }

    /// <summary>
    /// 不传商品明细
    /// </summary>
    public bool NotTranGoods { get; set; }
}
