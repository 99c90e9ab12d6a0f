/*
 * Pairs a product id and a spec id with a decimal sale price.
 */
namespace Cashier.Common.Model;

public class ProductData
{
    public long ProductId { get; set; }
    public long SpecId { get; set; }
    public decimal SalePrice { get; set; }
}
