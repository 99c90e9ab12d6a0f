/*
 * Pairs a product name with a spec name in the promotion model.
 */
namespace Cashier.Model.Promotion;

public class ActProductDetail
{
    public string ProductName { get; set; }

    public string SpectName { get; set; }
}
