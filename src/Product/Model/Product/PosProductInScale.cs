/*
 * Scale-bound products with price, unit, PLU and hot key per scale. The Name strings must match
 * the source headers exactly, including prodtceName and productCatorgryId.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 传秤商品（pos_product_inscale）
    /// </summary>
    public class PosProductInScale
    {
        [Name("id")] public long Id { get; set; }

        /// <summary>
        ///秤id
        /// </summary>
        [Name("balanceId")] public long BalanceId { get; set; }

        /// <summary>
        /// productId and the category id are text here, while balanceId and productUnitId are plain
        /// longs that every row must supply.
        /// </summary>
        [Name("productId")] public string ProductId { get; set; }

        /// <summary>
        ///商品名称
        /// </summary>
        [Name("prodtceName")] public string ProdtceName { get; set; }

        [Name("productBarCode")] public string ProductBarCode { get; set; }

        /// <summary>
        ///分类id
        /// </summary>
        [Name("productCatorgryId")] public string ProductCatorgryId { get; set; }

        [Name("productUnitId")] public long ProductUnitId { get; set; }

        [Name("productUnit")] public string ProductUnit { get; set; }

        /// <summary>
        ///秤内编码（PLU）
        /// </summary>
        [Name("inBalanceCode")] public string InBalanceCode { get; set; }

        /// <summary>
        ///热键
        /// </summary>
        [Name("hotKey")] public string HotKey { get; set; }

        /// <summary>
        /// Non-nullable decimals, so both prices need a number in every row.
        /// </summary>
        [Name("salePrice")] public decimal SalePrice { get; set; }

        [Name("vipPrice")] public decimal VipPrice { get; set; }

        /// <summary>
        ///有效天数
        /// </summary>
        [Name("validDays")] public decimal ValidDays { get; set; }

        /// <summary>
        ///称重方式
        /// </summary>
        [Name("weightWay")] public int WeightWay { get; set; }

        [Name("coverImageAddress")] public string CoverImageAddress { get; set; }

        [Name("deleteFlag")] public bool DeleteFlag { get; set; }
    }
}
