/*
 * Defines menu permission keys, one per menu entry, each carrying a Description label and EnumMeta
 * metadata. EnumMeta Name holds the top-level section the key belongs to, Code holds its route
 * path, and EnumMeta Description repeats the label. Each top-level key is followed by its
 * children, whose member names take the form parent_child and whose Code extends the parent's
 * path.
 */
using System.ComponentModel;

namespace Cashier.Common.Enums.Permissions;

/// <summary>
/// No member sets a value, so each takes its position, from 0 (cashier) to 33 (takeWay). Inserting
/// or reordering members renumbers every member after that point.
/// </summary>
public enum MenuAuthKey
{
    /// <summary>
    /// For a top-level key, the label, EnumMeta Name and EnumMeta Description are the same text,
    /// and Code is a single path segment.
    /// </summary>
    [Description("收银")][EnumMeta(Name = "收银", Code = "/cashier", Description = "收银")] cashier,
    [Description("会员")][EnumMeta(Name = "会员", Code = "/member", Description = "会员")] member,
    [Description("会员列表")][EnumMeta(Name = "会员", Code = "/member/list", Description = "会员列表")] member_list,
    [Description("充值明细")][EnumMeta(Name = "会员", Code = "/member/recharge", Description = "充值明细")] member_recharge,
    [Description("交易明细")][EnumMeta(Name = "会员", Code = "/member/transaction", Description = "交易明细")] member_transaction,
    [Description("积分明细")][EnumMeta(Name = "会员", Code = "/member/points", Description = "积分明细")] member_points,
    [Description("交班")][EnumMeta(Name = "交班", Code = "/shiftTicket", Description = "交班")] shiftTicket,
    /// <summary>
    /// The member name statistics does not match its Code, which is /newStatistic. Its children
    /// follow that path, not the member name.
    /// </summary>
    [Description("统计")][EnumMeta(Name = "统计", Code = "/newStatistic", Description = "统计")] statistics,
    [Description("营业统计")][EnumMeta(Name = "统计", Code = "/newStatistic/sales", Description = "营业统计")] statistics_sales,
    [Description("收款统计")][EnumMeta(Name = "统计", Code = "/newStatistic/payment", Description = "收款统计")] statistics_payment,
    [Description("商品统计")][EnumMeta(Name = "统计", Code = "/newStatistic/product", Description = "商品统计")] statistics_product,
    [Description("库存统计")][EnumMeta(Name = "统计", Code = "/newStatistic/inventory", Description = "库存统计")] statistics_inventory,
    [Description("团购统计")][EnumMeta(Name = "统计", Code = "/newStatistic/group", Description = "团购统计")] statistics_group,
    [Description("设置")][EnumMeta(Name = "设置", Code = "/settings", Description = "设置")] settings,
    [Description("收银设置")][EnumMeta(Name = "设置", Code = "/settings/cashier", Description = "收银设置")] settings_cashier,
    /// <summary>
    /// The last part of these member names matches their route segment (receipt, printer), but the
    /// labels read differently, so look a key up by Code, not by label.
    /// </summary>
    [Description("打印设置")][EnumMeta(Name = "设置", Code = "/settings/receipt", Description = "打印设置")] settings_receipt,
    [Description("硬件设置")][EnumMeta(Name = "设置", Code = "/settings/printer", Description = "硬件设置")] settings_printer,
    [Description("其他设置")][EnumMeta(Name = "设置", Code = "/settings/other", Description = "其他设置")] settings_other,
    [Description("经营设置")][EnumMeta(Name = "设置", Code = "/settings/business", Description = "经营设置")] settings_business,
    [Description("库存")][EnumMeta(Name = "库存", Code = "/inventory", Description = "库存")] inventory,
    [Description("商品库存")][EnumMeta(Name = "库存", Code = "/inventory/list", Description = "商品库存")] inventory_list,
    [Description("待补货")][EnumMeta(Name = "库存", Code = "/inventory/replenish", Description = "待补货")] inventory_replenish,
    [Description("保质期管理")][EnumMeta(Name = "库存", Code = "/inventory/expire", Description = "保质期管理")] inventory_expire,
    [Description("批量入库")][EnumMeta(Name = "库存", Code = "/inventory/inbound", Description = "批量入库")] inventory_inbound,
    [Description("批量出库")][EnumMeta(Name = "库存", Code = "/inventory/outbound", Description = "批量出库")] inventory_outbound,
    [Description("批量盘点")][EnumMeta(Name = "库存", Code = "/inventory/check", Description = "批量盘点")] inventory_check,
    [Description("批量废弃")][EnumMeta(Name = "库存", Code = "/inventory/waste", Description = "批量废弃")] inventory_waste,
    [Description("库存设置")][EnumMeta(Name = "库存", Code = "/inventory/authority", Description = "库存设置")] inventory_authority,
    [Description("订单")][EnumMeta(Name = "订单", Code = "/order", Description = "订单")] order,
    [Description("店内订单")][EnumMeta(Name = "订单", Code = "/order/inStore", Description = "店内订单")] order_inStore,
    [Description("外卖订单")][EnumMeta(Name = "订单", Code = "/order/takeWay", Description = "外卖订单")] order_takeWay,
    [Description("售后订单")][EnumMeta(Name = "订单", Code = "/order/afterSale", Description = "售后订单")] order_afterSale,
    [Description("商品")][EnumMeta(Name = "商品", Code = "/product", Description = "商品")] product,
    /// <summary>
    /// takeWay is a top-level key separate from order_takeWay. Their Codes are /takeWay and
    /// /order/takeWay.
    /// </summary>
    [Description("接单")][EnumMeta(Name = "接单", Code = "/takeWay", Description = "接单")] takeWay,
}
