using Cashier.Common.Util;
using Infrastructure.DTO.Product;
using Product.Model;

namespace Product.Main.CommonHelper;

/// <summary>
/// Turns rows of the product-list query into the bindable product rows of the product pages.
/// </summary>
public static class EntityConvertHelper
{
    /// <summary>
    /// PType is set before SlaveProductType, because the weighing label of a weighed combo is
    /// added only when the combo label is already there.
    /// </summary>
    public static ProductInfo ProductListInfoToProductInfo(ProductListInfo item)
    {
        return new ProductInfo()
        {
            Id = item.ProductId,
            SpecId = item.SpecId,
            Name = item.PName,
            SelectBarCode = item.BarCode,
            ScaleBarCode = item.ScaleBarCode,
            CodeString = item.CodeString,
            GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress, true),
            UnitName = item.PuName,
            MnemonicCode = item.MnemonicCode,
            SteelyardCode = item.SteelyardCode,
            SalePrice = item.SalePrice,
            VipPrice = item.VipPrice,
            AveragePurchasePrice = item.PurPrice.ToString("N4"),
            GrossProfitRate = $"{item.ProfitRate:0.##}%",
            PType = item.PType,
            WeightWay = item.WeightWay,
            TimePriceFlag = item.TimePriceFlag,
            SlaveProductType = item.SlaveProductType,
            PackageType = item.PackageType,
            SpecType = item.SpecType,
            InvQuantity = item.InvQuantity.ToString("0.###"),
            SupplierCode = item.SupplierCode,
            SupplierName = item.SupplierName,
            taxCode = item.taxCode,
            taxRate = item.taxRate,
            taxGoodsName = item.taxGoodsName
        };
    }
}
