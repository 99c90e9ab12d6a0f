/*
 * Inherits BarCode and ProductName from CodeNameProduct and adds nothing.
 */
using Infrastructure;
using Infrastructure.DTO.Product;
using Prism.Mvvm;

namespace Cashier.Model.Product
{
    public class AiProduct : CodeNameProduct
    {
    }
}
