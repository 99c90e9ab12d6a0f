using System.Collections.Generic;

namespace Order.Core.Models.TakeOrder
{
    /// <summary>
    /// Filter for the take-order list. PageSize defaults to 12 and PageNumber to 0. ReservationType
    /// starts at 1 rather than null, so unlike the other nullable filters it carries a value unless
    /// cleared. FoodTypes and FoodType can both be set; nothing here keeps them consistent.
    /// </summary>
    public partial class TakeOrderSearchParam
    {
        /// <summary>
        /// 取餐号
        /// </summary>
        public string TakeNo { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 预计送达时间
        /// </summary>
        public string EstimateArrivalTime { get; set; }

        /// <summary>
        /// 前台配送状态
        /// </summary>
        public int? DeliveryStatus { get; set; }

        /// <summary>
        /// 配送方式
        /// </summary>
        public List<int> DeliveryTypes { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public List<int> OrderStatus { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime { get; set; }

        /// <summary>
        /// 外卖堂食类型筛选
        /// </summary>
        public List<int> FoodTypes { get; set; }

        /// <summary>
        /// 外卖堂食类型筛选
        /// </summary>
        public int? FoodType { get; set; }

        /// <summary>
        ///订单类型 0堂食，1外卖，2自提
        /// </summary>

        public int? OrderChannel { get; set; }

        /// <summary>
        /// 订单渠道暂时原网关已经不在使用1003
        /// </summary>
        public int? OrderSource { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize { get; set; } = 12;

        /// <summary>
        /// 订单预约类型(1即时、2预约)
        /// </summary>

        public int? ReservationType { get; set; } = 1;
    }
}
