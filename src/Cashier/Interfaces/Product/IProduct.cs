/*
 * Adds a product identified by a barcode string.
 */
namespace Cashier.Interfaces.Product;

public interface IProduct
{
    void AddProduct(string barCode);
}
