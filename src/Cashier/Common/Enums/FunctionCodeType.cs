/*
 * Lists function codes. No member sets a value, so each takes its position, starting with None at
 * 0.
 */
namespace Cashier.Common.Enums;

public enum FunctionCodeType
{
    None,
    SMS_PACKAGE,
    AISBYTC,
    HY,
    FPSZ,
    DZXP,
    SFTG,
    ZYSC,
    PTWM,
    SMDC,
    ZYWM,
    YZS,
    SBJHM,
    SCSY,
    FUNC_ACTIVATE,
    FUNC_MALL,
    FUNC_SMS,
    GroupBatchVerify,
    Member,
    OnLineTakeOut,
    ProductService,
    RestaurantBill,
    ShopMember
}
