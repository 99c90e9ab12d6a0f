/*
 * Mall order states numbered explicitly from ORDERED = 1 to RETURNED = 9; a default value of 0
 * matches no member.
 */
namespace Cashier.Model.Enums;

/// <summary>
/// 订单状态
/// </summary>
public enum MallOrderStatus
{
    ORDERED = 1,

    WAIT_SHIP = 2,

    SHIPPED = 3,

    CONFIRMED = 4,

    WAIT_TAKE = 5,

    TAKEN = 6,

    CANCELED = 7,

    REJECTED = 8,

    RETURNED = 9,
}
