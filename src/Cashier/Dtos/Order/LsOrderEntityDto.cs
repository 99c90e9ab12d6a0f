/*
 * Gathers one whole order: header, extension row, product lines, payment flows, discounts and
 * member points. The three lists start empty rather than null.
 */
using System.Collections.Generic;

namespace Cashier.Dtos.Order
{
    /// <summary>
    /// 订单完整实体
    /// </summary>
    public class LsOrderEntityDto
    {
        /// <summary>
        /// 订单头
        /// </summary>
        public SymeDorOrderDto OrderInfo { get; set; }
        /// <summary>
        /// Extension row for the same order; nothing here checks that its OrderNo matches
        /// OrderInfo.OrderNo.
        /// </summary>
        public SymeDorOrderExtDto OrderExtInfo { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo => OrderInfo.OrderNo;
        /// <summary>
        /// Like OrderNo, this reads through OrderInfo, so it throws NullReferenceException while
        /// OrderInfo is null.
        /// </summary>
        public int OrderType => OrderInfo.OrderType;
        /// <summary>
        /// Stored apart from OrderInfo.IsQuickOrder, and nothing keeps the two equal.
        /// </summary>
        public bool IsQuickOrder { get; set; }

        /// <summary>
        /// 订单菜品
        /// </summary>
        public List<SymeDorOrderDetailDto> OrderProducts { get; set; } = new List<SymeDorOrderDetailDto>();

        /// <summary>
        /// 支付信息
        /// </summary>
        public List<SymeDorOrderFlowDto> OrderFlows { get; set; } = new List<SymeDorOrderFlowDto>();

        /// <summary>
        /// 优惠活动项目
        /// </summary>
        public List<SymeDorOrderDiscountDto> OrderDiscounts { get; set; } = new List<SymeDorOrderDiscountDto>();

        /// <summary>
        /// 会员积分
        /// </summary>
        public TMemberScoreDto MemberScoreDto { get; set; }
    }
}
