/*
 * Hotkey actions numbered explicitly and without gaps, from Member = 0 to SalesMan = 42.
 */
namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 快捷键类型
    /// </summary>
    public enum enumHotKeyType
    {
        Member = 0,
        Quantity = 1,
        Discount = 2,
        ModifyPrice = 3,
        Give = 4,
        Round = 5,
        ClearZero = 6,
        Peel = 7,
        Delet = 8,
        HangOrder = 9,
        HangOrderOut = 10,
        WholeCancle = 11,
        PrintPrivious = 12,
        ShopBag = 13,
        MorePay = 14,
        Store = 15,
        PointPay = 16,
        Coupon = 17,
        WholeDiscount = 18,
        ReturnSale = 19,
        MemberLogin = 20,
        LateBuy = 21,
        ProductEdit = 22,
        /// <summary>
        /// Each value equals the member's position counted from Member = 0, so any integer from 0
        /// to 42 casts to a named member; for example, 23 is LockScreen and 26 is OpenCash. An
        /// integer outside that range still casts, but Enum.IsDefined returns false for it.
        /// </summary>
        LockScreen = 23,
        MoreFun = 24,
        PayVertify = 25,
        OpenCash = 26,
        Exit = 27,
        LookHotkey = 28,
        QuickPay = 29,
        DataDown = 30,
        PicketPrint = 31,
        OtherPay = 32,
        ResOriginalCost = 33,
        TransQuery = 34,
        ReturnGoods = 35,
        NoOrderReturnGoods = 36,
        QueueNumber = 37,
        GiftCardPay = 38,
        OrderMeno = 39,
        Determine = 40,
        MemberRecharge = 41,
        SalesMan = 42,
    }
}
