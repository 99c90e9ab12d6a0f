/*
 * Refund states a payment channel reports, with None (-1) meaning no refund state.
 */
namespace Cashier.Common.Enums
{
    public enum ChannelRefundStatus
    {
        None = -1,

        Refunding = 0,

        Success = 1,

        Failed = 2,
    }
}
