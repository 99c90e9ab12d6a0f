using HardwareDevice.Net.SDKUtilityModle;
using Infrastructure;
using Infrastructure.ApiRequest.Products;
using Infrastructure.DTO.Product;
using Infrastructure.Extendsions;
using Member.Share.Input;
using Prism.Mvvm;

namespace Cashier.Model.Product
{
    /// <summary>
    /// This adds nothing to CodeNameProduct and carries only BarCode and ProductName.
    /// </summary>
    public class AiProduct : CodeNameProduct
    {
    }
}
