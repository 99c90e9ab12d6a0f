namespace Infrastructure.DTO.Category;

/// <summary>
/// PcLevel is int here but long on PosProductCategoryDto, so copying between them needs a cast.
/// </summary>
public class ProductCategorySumDto
{
    public long Id { get; set; }

    /// <summary>
    /// 父类Id
    /// </summary>
    public long ParentId { get; set; }
    
    /// <summary>
    /// 名称
    /// </summary>
    public string PcName { get; set; }
    
    /// <summary>
    /// 商品分类级别 0顶级
    /// </summary>
    public int PcLevel { get; set; }
    
    public int Count { get; set; }
}
