namespace Printer.Template.Enums;

/// <summary>
/// Values are positional from 0, so PayTicket is 0 and InvWasteTicket 16; inserting a member shifts
/// every later ticket kind.
/// </summary>
public enum PrintTicketEnum
{
    PayTicket,//结账小票
    ShiftTicket,//交班小票
    RechargeTicket,//充值小票
    ReverserRechargeTicket,  //冲正充值调账小票
    PlusMemberTicket,     //开卡小票
    ProductCheckTicket,   //盘点小票
    MemberStoreExChangeTicket,//会员储值兑换小票值
    MemberGiftExChangedTicket,//会员赠品兑换小票
    BuyTimeCardTicket,    //购买时次卡小票
    TimeCardConsumeTicket,    //时次卡消费小票
    BuyGiftCardTicket,    //赠送礼品卡小票
    BuyCouponPackageTicket,   //购买抵用卷小票
    KitchenToDo,           //厨房小票
    InvInTicket,           // 库存调整入库小票
    InvOutTicket,          //库存调整出库小票
    InvCheckTicket,        //库存盘点
    InvWasteTicket         //库存调整报损
}
