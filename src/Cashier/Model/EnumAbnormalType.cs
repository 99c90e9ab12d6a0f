/*
 * Kinds of abnormal operation. None is -1, and the rest are numbered explicitly from Discount = 0
 * through OpenCashBox = 9.
 */
namespace Cashier.Model
{
    public enum EnumAbnormalType
    {
        None = -1,
        Discount = 0,
        ChangePrice = 1,
        HangOrder = 2,
        GiveGoods = 3,
        ReturnGoods = 4,
        DeleteGoods = 5,
        WholeOrderDiscount = 6,
        WholeOrderNegotiation = 7,
        WholeOrderCancel = 8,
        OpenCashBox = 9,

    }
}
