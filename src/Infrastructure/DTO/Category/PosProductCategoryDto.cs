using System;
using System.Collections.Generic;
using Infrastructure.DTO.Product;

namespace Infrastructure.DTO.Category;

/// <summary>
/// Category tree node. Id is a string but ParentId is a long, so matching a child to its parent
/// needs a conversion. BuiltIn and ShowNumber start at 0, and IsChecked starts false.
/// </summary>
public class PosProductCategoryDto : ProductBaseDto
{
    /// <summary>
    /// 主键id
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// 商户Id
    /// </summary>
    public long StoreId { get; set; }
    
    /// <summary>
    /// 父类Id
    /// </summary>
    public long ParentId { get; set; }
    
    /// <summary>
    /// 层级路径
    /// </summary>
    [Obsolete]
    public string CategoryPath { get; set; }
    
    /// <summary>
    /// 分类类型，目前0为通用
    /// </summary>
    public int PcType { get; set; }
    
    /// <summary>
    /// 是否内置1是0否 默认0
    /// </summary>
    public int BuiltIn { get; set; } = 0;
    
    /// <summary>
    /// 名称
    /// </summary>
    public string PcName { get; set; }
    
    /// <summary>
    /// 编号
    /// </summary>
    public string PcNo { get; set; }
    
    /// <summary>
    /// 商品分类级别 0顶级
    /// </summary>
    public long PcLevel { get; set; }
    
    /// <summary>
    /// 还货系数
    /// </summary>
    public int ReturnRate { get; set; }
    
    /// <summary>
    /// 英文
    /// </summary>
    public string English { get; set; }

    /// <summary>
    /// 前台排序号
    /// </summary>
    public int ShowNumber { get; set; } = 0;
    /// <summary>
    /// 描述
    /// </summary>
    public string Memo { get; set; }
    /// <summary>
    /// 外部分类ＩＤ
    /// </summary>
    public string OuterCategoryId { get; set; }
    /// <summary>
    /// 状态 1正常 0失效
    /// </summary>
    public int DataStatus { get; set; }
    
    /// <summary>
    /// 是否被选中
    /// </summary>
    public bool IsChecked { get; set; } = false;
    /// <summary>
    /// 分类图标
    /// </summary>
    public string Logo { get; set; }
    /// <summary>
    /// 是否显示子类
    /// </summary>
    public bool IsDisplayChild { get; set; }
    /// <summary>
    /// 是否展开
    /// </summary>
    public bool IsExpanded { get; set; }

    /// <summary>
    /// Not initialized here, so it is null until the tree is built.
    /// </summary>
    public List<PosProductCategoryDto> ChildNodes { get; set; }

    public bool IsAiButtonVisible { get; set; }


    /// <summary>
    /// A new category holds the first member, Default, unless set to AI.
    /// </summary>
    public ProductEnumType ProductEnumType { get; set; }

}

public enum ProductEnumType
{
    Default,
    AI
}
