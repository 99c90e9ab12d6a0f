namespace Printer.Model.Enums;

/// <summary>
/// 快递播报类型
/// </summary>
public static class ExpressBroadcastEnum
{
    /// <summary>
    /// 快件揽收
    /// </summary>
    public const string EXPRESS_0 = "EXPRESS_0";

    /// <summary>
    /// 快件到达【X市【Y公司】
    /// </summary>
    public const string EXPRESS_21 = "EXPRESS_21";


    /// <summary>
    /// 快件到达【XXX】
    /// </summary>
    public const string EXPRESS_30 = "EXPRESS_30";

    /// <summary>
    /// 快件在 【XXX】，正在派送途中
    /// </summary>
    public const string EXPRESS_31 = "EXPRESS_31";


    /// <summary>
    /// 致电 XXX，正在派件
    /// </summary>
    public const string EXPRESS_40 = "EXPRESS_40";


    /// <summary>
    /// 派件已【签收】
    /// </summary>
    public const string EXPRESS_41 = "EXPRESS_41";


    /// <summary>
    /// 快件多次派件未签收
    /// </summary>
    public const string EXPRESS_42 = "EXPRESS_42";


    /// <summary>
    /// 快件发生异常，【异常原因】请联系【收件人】
    /// </summary>
    public const string EXPRESS_43 = "EXPRESS_43";


    /// <summary>
    /// 快件已放入【XXX】，请【凭取件码/验证码】取【您的快件】[仅快递柜/速递易使用]
    /// </summary>
    public const string EXPRESS_44 = "EXPRESS_44";


    /// <summary>
    /// 快件已被【XXX】代收，派送已完成
    /// </summary>
    public const string EXPRESS_45 = "EXPRESS_45";


    /// <summary>
    /// 快件在【XXX门口】，请及时取
    /// </summary>
    public const string EXPRESS_46 = "EXPRESS_46";


    /// <summary>
    /// 您购买的商品已签收
    /// </summary>
    public const string EXPRESS_47 = "EXPRESS_47";


    /// <summary>
    /// 您的商品已签收
    /// </summary>
    public const string EXPRESS_48 = "EXPRESS_48";


    /// <summary>
    /// 您通过菜鸟驿站寄出的快件已取出
    /// </summary>
    public const string EXPRESS_49 = "EXPRESS_49";


    /// <summary>
    /// 您寄出的快件因【超时未取】被退回发件人
    /// </summary>
    public const string EXPRESS_50 = "EXPRESS_50";


    /// <summary>
    /// 您寄出的快件已被取出
    /// </summary>
    public const string EXPRESS_51 = "EXPRESS_51";
    /// <summary>
    /// 您寄出的快件已被取出
    /// </summary>
    public const string EXPRESS_52 = "EXPRESS_52";

}
