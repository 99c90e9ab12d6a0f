using Infrastructure.DTO.Product;
 
namespace Product.Model.Product;
 
/// <summary>
/// Brand record sent to the till, with shared fields from ProductBase. BuiltIn is an int flag, 1
/// for yes and 0 for no.
/// </summary>
public class PosProductBrandDto : ProductBase
{
    /// <summary>
    /// 品牌ID
    /// </summary>
    public long Id { get; set; }
 
    /// <summary>
    /// 租户Id
    /// </summary>
    public long TenantId { get; set; }
 
    /// <summary>
    /// 门店Id
    /// </summary>
    public long StoreId { get; set; }
 
    /// <summary>
    /// 描述
    /// </summary>
    public string PbName { get; set; }
 
    /// <summary>
    /// 品牌编码
    /// </summary>
    public string PbCode { get; set; }
 
    /// <summary>
    /// 助记码
    /// </summary>
    public string MnemonicCode { get; set; }
 
    /// <summary>
    /// 是否内置   1 是 0 否
    /// </summary>
    public int BuiltIn { get; set; }
 
    /// <summary>
    /// 返现比例
    /// </summary>
    public int? ReturnRate { get; set; }
 
    /// <summary>
    /// 商品数量
    /// </summary>
    public int? PbNumber { get; set; }
 
    /// <summary>
    /// 备注
    /// </summary>
    public string Memo { get; set; }
 
    /// <summary>
    /// DataStatus starts at 1, so a payload that leaves it out still reads as 1, not 0.
    /// </summary>
    public int DataStatus { get; set; } = 1;
}
