/*
 * Carries one product row read from the downloaded CSV. CsvHelper matches each property to the
 * header named in its Name attribute, so the header text decides the mapping, not the property
 * order.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品（pos_product），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProduct
    {
        /// <summary>
        /// Id is a non-nullable long, so a row whose id field is empty or not a number fails to
        /// convert; the nullable ids below read an empty field as null.
        /// </summary>
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long? TenantId { get; set; }

        [Name("storeId")] public long? StoreId { get; set; }

        /// <summary>
        ///条码
        /// </summary>
        [Name("barCode")] public string BarCode { get; set; }

        [Name("subNo")] public string SubNo { get; set; }

        /// <summary>
        ///商品名称
        /// </summary>
        [Name("pName")] public string PName { get; set; }

        [Name("shortName")] public string ShortName { get; set; }

        [Name("english")] public string English { get; set; }

        /// <summary>
        ///助记码
        /// </summary>
        [Name("mnemonicCode")] public string MnemonicCode { get; set; }

        /// <summary>
        ///拼音码
        /// </summary>
        [Name("pinyinCode")] public string PinyinCode { get; set; }

        [Name("coverImageAddress")] public string CoverImageAddress { get; set; }

        /// <summary>
        /// Nullable, so an empty unitId, brandId, categoryId or supplierId field gives null rather
        /// than 0.
        /// </summary>
        [Name("unitId")] public long? UnitId { get; set; }

        [Name("brandId")] public long? BrandId { get; set; }

        [Name("categoryId")] public long? CategoryId { get; set; }

        [Name("supplierId")] public long? SupplierId { get; set; }

        /// <summary>
        ///商品类型
        /// </summary>
        [Name("pType")] public string PType { get; set; }

        /// <summary>
        ///商品状态 0下架 1正常
        /// </summary>
        [Name("pStatus")] public string PStatus { get; set; }

        /// <summary>
        ///称重方式
        /// </summary>
        [Name("weightWay")] public string WeightWay { get; set; }

        /// <summary>
        ///PLU码
        /// </summary>
        [Name("steelyardCode")] public string SteelyardCode { get; set; }

        /// <summary>
        /// slaveProductType, like pType and weightWay, is kept as text; a comparison with
        /// MivedorProductType or SaleAttribute numbers has to parse it first.
        /// </summary>
        [Name("slaveProductType")] public string SlaveProductType { get; set; }

        [Name("saleTax")] public string SaleTax { get; set; }

        [Name("pointValue")] public string PointValue { get; set; }

        [Name("stockFlag")] public string StockFlag { get; set; }

        [Name("version")] public string Version { get; set; }

        /// <summary>
        /// Dates stay as the raw CSV text; nothing here parses them, so any format passes through
        /// unchanged.
        /// </summary>
        [Name("createDate")] public string CreateDate { get; set; }

        [Name("modifyDate")] public string ModifyDate { get; set; }
    }
}
