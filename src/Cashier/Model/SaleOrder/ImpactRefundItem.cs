/*
 * One refunded line: the original item id, the quantity refunded as a decimal, and the spec id.
 */
namespace Cashier.Model.SaleOrder;

public class ImpactRefundItem
{
    public long OriginalOrderItemId { get; set; }

    public decimal RefundQuantity { get; set; }
    public long SpecId { get; set; }
}
