/*
 * Business operation kinds, numbered implicitly from None = 0 through QueryPayTimeOut = 5.
 */
namespace Cashier.Model.Enums;

public enum EnumHmBusinessType
{
    None,

    Pay,

    CancelPay,
    PayHasGoods,

    TerminalPara,
    QueryPayTimeOut
}
