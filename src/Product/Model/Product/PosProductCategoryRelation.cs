/*
 * Ties a product, and optionally one of its specs, to a category; every id except Id is nullable,
 * so an empty field gives null.
 */
using CsvHelper.Configuration.Attributes;

namespace Product.Model.Product
{
    /// <summary>
    /// 商品分类关系（product_category_relation），列与下载的CSV和本地表一致
    /// </summary>
    public class PosProductCategoryRelation
    {
        [Name("id")] public long Id { get; set; }

        [Name("tenantId")] public long? TenantId { get; set; }

        [Name("storeId")] public long? StoreId { get; set; }

        [Name("productId")] public long? ProductId { get; set; }

        [Name("specId")] public long? SpecId { get; set; }

        [Name("categoryId")] public long? CategoryId { get; set; }

        [Name("dataStatus")] public string DataStatus { get; set; }

        [Name("createUser")] public string CreateUser { get; set; }

        [Name("version")] public string Version { get; set; }
    }
}
