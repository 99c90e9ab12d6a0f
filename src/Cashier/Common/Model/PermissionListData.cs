using System.Collections.Generic;
using Newtonsoft.Json;

namespace Cashier.Common.Model;

/// <summary>
/// 新版权限
/// </summary>
public class PermissionListData
{
    /// <summary>
    /// 菜单列表
    /// </summary>
    [JsonProperty("menu_list", NullValueHandling = NullValueHandling.Ignore)]
    public List<MenuVo> MenuList { get; set; }
    /// <summary>
    /// 权限点列表
    /// </summary>
    [JsonProperty("resource_list")]
    public List<ResourceVo> ResourceList { get; set; }
    /// <summary>
    /// 业务权限
    /// </summary>
    [JsonProperty("businessPermission")]
    public BusinessPermissionDto BusinessPermission { get; set; }
    
    /// <summary>
    /// 权限版本
    /// </summary>
    [JsonProperty("permissionVersion")]
    public long PermissionVersion { get; set; }
}

/// <summary>
/// One menu node. Children nests the same type, so the tree has no fixed depth, and ParentId refers
/// to another node's Id. UseStatus is an int where 1 means enabled and 0 means disabled. Children
/// is null when the JSON omits it.
/// </summary>
public class MenuVo
{
    /// <summary>
    /// 菜单ID
    /// </summary>
    [JsonProperty("id")]
    public int Id { get; set; }
    /// <summary>
    /// 父级菜单
    /// </summary>
    [JsonProperty("parent_id")]
    public int ParentId { get; set; }
    /// <summary>
    /// 菜单名称
    /// </summary>
    [JsonProperty("menu_name")]
    public string MenuName { get; set; }
    /// <summary>
    /// 菜单入口地址
    /// </summary>
    [JsonProperty("url")]
    public string Url { get; set; }
    /// <summary>
    /// 菜单层级 1一级菜单 2二级菜单 3三级菜单
    /// </summary>
    [JsonProperty("level")]
    public int Level { get; set; }
    /// <summary>
    /// 菜单图标
    /// </summary>
    [JsonProperty("icon")]
    public string Icon { get; set; }
    /// <summary>
    /// 菜单排序
    /// </summary>
    [JsonProperty("sort_order")]
    public int SortOrder { get; set; }
    /// <summary>
    /// 使用状态 1启用 0 禁用
    /// </summary>
    [JsonProperty("use_status")]
    public int UseStatus { get; set; }
    /// <summary>
    /// 子菜单
    /// </summary>
    [JsonProperty("children")]
    public List<MenuVo> Children { get; set; }
}

/// <summary>
/// One permission point. Privilege arrives as a string, so it matches "1" for allow or "0" for deny
/// by text, not as a number.
/// </summary>
public class ResourceVo
{
    /// <summary>
    /// 权限ID
    /// </summary>
    [JsonProperty("resource_id")]
    public int ResourceId { get; set; }
    /// <summary>
    /// 权限标识
    /// </summary>
    [JsonProperty("resource_tag")]
    public string ResourceTag { get; set; }
    /// <summary>
    /// 权限名称
    /// </summary>
    [JsonProperty("resource_name")]
    public string ResourceName { get; set; }
    /// <summary>
    /// 访问权限 (0拒绝 1允许)
    /// </summary>
    [JsonProperty("privilege")]
    public string Privilege { get; set; }
}

/// <summary>
/// Every field is a string, even the numeric codes. The switches here use 1 for on and 2 for off,
/// unlike the 1/0 switches in ProductPermission and LoginConfirmResultData. ReportLimitDays "0"
/// means no limit, which is a different case from null, where the key was missing or empty.
/// </summary>
public class BusinessPermissionDto
{

    /// <summary>
    /// AdjustLimit is declared without ?, unlike its neighbours, but it is still null when the key
    /// is missing. The same holds for OnlyViewMyOwnOrder.
    /// </summary>
    [JsonProperty("adjustLimit")]
    public string AdjustLimit { get; set; }
    /// <summary>
    /// 整单调价权限上限类型(1-百分比 2-金额)
    /// </summary>
    [JsonProperty("fullAdjustUpLimit")]
    public string? FullAdjustUpLimit { get; set; }
    /// <summary>
    /// 整单减免权限上限类型(1-百分比 2-金额)
    /// </summary>
    [JsonProperty("fullReliefUpLimit")]
    public string? FullReliefUpLimit { get; set; }
    /// <summary>
    /// 整单折扣权限上限类型(1-百分比 2-金额)
    /// </summary>
    [JsonProperty("fullDiscountUpLimit")]
    public string? FullDiscountUpLimit { get; set; }
    /// <summary>
    /// 整单抹零权限上限类型(1-百分比 2-金额)
    /// </summary>
    [JsonProperty("fullEraseUpLimit")]
    public string? FullEraseUpLimit { get; set; }
    /// <summary>
    /// 查看报表业绩天数(0-不限制)
    /// </summary>
    [JsonProperty("reportLimitDays")]
    public string? ReportLimitDays { get; set; }

    /// <summary>
    /// 查看报表业绩最早时间
    /// </summary>
    [JsonProperty("reportLimitEarliestDate")]
    public string? ReportLimitEarliestDate { get; set; }
    /// <summary>
    /// 授权核销(1-开启 2-未开启)
    /// </summary>
    [JsonProperty("refundVerification")]
    public string? RefundVerification { get; set; }
    /// <summary>
    /// 商品采购价(1-开启 2-未开启)
    /// </summary>
    [JsonProperty("purchasePriceInquiry")]
    public string? PurchasePriceInquiry { get; set; }
    /// <summary>
    /// 仅查看自己销售订单(1-开启 2-未开启)
    /// </summary>
    [JsonProperty("onlyViewMyOwnOrder")]
    public string OnlyViewMyOwnOrder { get; set; }
}
