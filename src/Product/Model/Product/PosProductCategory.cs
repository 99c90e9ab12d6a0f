/*
 * Category rows read from CSV by header name. Every id but Id is nullable and may be empty;
 * pcLevel and pcType are plain ints and need a number in every row.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 分类（pos_product_category），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductCategory
    {
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long? TenantId { get; set; }

        [Name("storeId")] public long? StoreId { get; set; }

        /// <summary>
        /// Nullable, so an empty parentId reads as null.
        /// </summary>
        [Name("parentId")] public long? ParentId { get; set; }

        [Name("categoryPath")] public string CategoryPath { get; set; }

        [Name("pcNo")] public string PcNo { get; set; }

        /// <summary>
        ///分类名称
        /// </summary>
        [Name("pcName")] public string PcName { get; set; }

        /// <summary>
        ///分类级别
        /// </summary>
        [Name("pcLevel")] public int PcLevel { get; set; }

        /// <summary>
        ///分类类型 0分类
        /// </summary>
        [Name("pcType")] public int PcType { get; set; }

        [Name("builtIn")] public string BuiltIn { get; set; }

        [Name("showNumber")] public string ShowNumber { get; set; }

        [Name("logo")] public string Logo { get; set; }

        [Name("source")] public string Source { get; set; }

        [Name("dataStatus")] public string DataStatus { get; set; }

        [Name("createUser")] public string CreateUser { get; set; }

        [Name("createDate")] public string CreateDate { get; set; }

        [Name("version")] public string Version { get; set; }
    }
}
