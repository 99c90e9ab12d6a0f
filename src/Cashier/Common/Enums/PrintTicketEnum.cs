namespace Cashier.Common.Enums;

public enum PrintTicketEnum
{
    /// <summary>
    /// 收款小票
    /// </summary>
    PayTicket,

    /// <summary>
    /// 交班小票
    /// </summary>
    ShiftTicket,

    /// <summary>
    /// 余额充值
    /// </summary>
    RechargeTicket,

    /// <summary>
    /// 余额冲正
    /// </summary>
    ReverserRechargeTicket,

    /// <summary>
    /// 盘点小票
    /// </summary>
    ProductCheckTicket = 5,

    /// <summary>
    /// 会员积分换礼品
    /// </summary>
    MemberStoreExChangeTicket,

    /// <summary>
    /// 会员积分换积分
    /// </summary>
    MemberGiftExChangedTicket,

    /// <summary>
    /// No member has 4 or 8 to 11. After KitchenToDo = 12 the numbering continues, so TakeoutTicket
    /// is 17.
    /// </summary>
    KitchenToDo = 12, //厨房待生产小票

    InvInTicket, //入库小票【入库单】
    InvOutTicket, //出库小票【出库单】
    InvCheckTicket, //盘点小票【盘点单】
    InvWasteTicket,  //损溢小票【损溢单】

    TakeoutTicket,  //生成取餐码小票
    售后任务,
    Ticket_Takeout_OrderPayDetailTicket
}
