namespace Product.Model.Product;

using CsvHelper.Configuration.Attributes;
/// <summary>
/// Common columns for product records read by CsvHelper. Source is an unchecked int, so codes
/// outside 1–3 pass through as read. An empty modifyDate reads as null, but an empty createDate
/// cannot convert.
/// </summary>
public class ProductBase
{
    /// <summary>
    /// 租户
    /// </summary>
    [Name("tenantId")]
    public long TenantId { get; set; }

    ///<summary>
    /// 创建人
    ///</summary>
    [Name("createUser")]
    public string CreateUser { get; set; }

    ///<summary>
    /// 创建时间
    ///</summary>
    [Name("createDate")]
    public System.DateTime CreateDate { get; set; }

    ///<summary>
    /// 修改人
    ///</summary>
    [Name("modifyUser")]
    public string ModifyUser { get; set; }

    ///<summary>
    /// 修改时间
    ///</summary>
    [Name("modifyDate")]
    public System.DateTime? ModifyDate { get; set; }

    /// <summary>
    /// 版本控制
    /// </summary>
    [Name("version")]
    public long Version { get; set; }

    ///<summary>
    /// 新增来源(1本地创建 2下载 3扫描导入)
    ///</summary>
    [Name("source")]
    public int Source { get; set; }
}
