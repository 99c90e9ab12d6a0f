/*
 * Values count up from 1: STOREAGGRESS is 2, and so on up to ARBITRATION at 7.
 */
namespace Order.Main.Enums
{
    /// <summary>
    /// 售后单状态（afterSalesStatus），0 为无售后
    /// </summary>
    public enum RefundStatusType
    {
        USERAPPLY = 1,
        STOREAGGRESS,
        STOREREFUSE,
        PLATFORMAGGRESS,
        PLATFORMREFUSE,
        USERCANCEL,
        ARBITRATION,
    }
}
