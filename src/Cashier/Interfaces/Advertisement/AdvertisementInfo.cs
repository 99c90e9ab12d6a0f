/*
 * Holds one advertisement's plan number, module, clickability, material list and optional button
 * action. The computed material properties all go through FindMaterial, which picks the first
 * Title or Content material either from the ad's own list or from the action's list. CreateCopy
 * builds a new instance with a new material list, so changing the copy's list leaves the original
 * list untouched.
 */
using Infrastructure.Enums;

namespace Cashier.Interfaces.Advertisement;

public sealed class AdvertisementInfo
{
    /// <summary>
    /// Starts Materials as an empty list, so the computed material properties return null rather
    /// than failing until materials are added.
    /// </summary>
    public AdvertisementInfo()
    {
        Materials = new();
    }

    /// <summary>
    /// 广告计划编号
    /// </summary>
    public string? AdvertisementNo { get; set; }

    /// <summary>
    /// 广告模块
    /// </summary>
    public AdvertisementModule AdvertisementModule { get; set; }
    
    /// <summary>
    /// 是否可点击
    /// </summary>
    public bool CanClick { get; set; }

    /// <summary>
    /// 广告素材列表
    /// </summary>
    public List<AdvertisementMaterial> Materials { get; set; }

    /// <summary>
    /// 按钮广告动作配置
    /// </summary>
    public AdvertisementAction? Action { get; set; }

    /// <summary>
    /// 按钮文案（从 Action 中获取）
    /// </summary>
    public string? ButtonContent => Action?.ButtonContent;

    /// <summary>
    /// 广告展示素材（从素材列表中找到Content位置的素材）
    /// </summary>
    public AdvertisementMaterial? DisplayMaterial => FindMaterial(Materials, AdvertisementMaterialPosition.Content);

    /// <summary>
    /// 广告标题素材（从素材列表中找到Title位置的素材）
    /// </summary>
    public AdvertisementMaterial? TitleMaterial => FindMaterial(Materials, AdvertisementMaterialPosition.Title);

    /// <summary>
    /// 按钮广告标题素材（用于需要在上方显示标题部分，从Action中获取）
    /// </summary>
    public AdvertisementMaterial? ActionTitleMaterial => FindMaterial(Action?.Materials, AdvertisementMaterialPosition.Title);

    /// <summary>
    /// 按钮广告内容素材（用于展示标题区域的大字内容部分，从Action中获取）
    /// </summary>
    public AdvertisementMaterial? ActionContentMaterial => FindMaterial(Action?.Materials, AdvertisementMaterialPosition.Content);
    
    /// <summary>
    /// 创建当前对象的拷贝副本，AdvertisementInfo的内部修改不影响原数据（广告业务需要）
    /// </summary>
    /// <returns>当前广告信息的拷贝副本</returns>
    public AdvertisementInfo CreateCopy()
    {
        // A null Materials list becomes an empty list, and null entries are dropped before
        // copying. For example, [A, null, B] becomes [copy of A, copy of B], so the copy's list
        // can be shorter than the original.
        return new AdvertisementInfo
        {
            AdvertisementNo = AdvertisementNo,
            AdvertisementModule = AdvertisementModule,
            CanClick = CanClick,
            Materials = Materials == null 
                ? new List<AdvertisementMaterial>() 
                : Materials.Where(item => item != null).Select(item => item.CreateCopy()).ToList(),
            Action = Action?.CreateCopy()
        };
    }

    /// <summary>
    /// 根据位置查找对应类型的素材
    /// </summary>
    /// <param name="materials">素材列表</param>
    /// <param name="position">素材位置</param>
    /// <returns>匹配的素材</returns>
    private static AdvertisementMaterial? FindMaterial(IEnumerable<AdvertisementMaterial>? materials, AdvertisementMaterialPosition position)
    {
        // Returns null when the list is null or nothing matches. Null entries never match because
        // item?.Position is null. When several materials share a position, the earliest one wins.
        return materials?.FirstOrDefault(item => item?.Position == position);
    }
}
