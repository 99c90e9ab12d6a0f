/*
 * Groups one order's rows: the header, its payment flows, product lines, discount lines and
 * extension info. The class allocates none of them itself, so an entity built with new has null
 * members until they are set or until OrderEntityExtensions.InitOrder creates them all.
 */
using Cashier.Common.Enums.PayEnums;
using Cashier.Common.Model;
using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Order.Core.Models.OrderEntitys
{
    public class OrderEntity
    {
        /// <summary>
        /// 订单信息
        /// </summary>
        public SymeDorOrder OrderInfo { get; set; }
        /// <summary>
        /// 已付款列表
        /// </summary>
        public List<SymeDorOrderFlow> OrderFlows { get; set; }
        /// <summary>
        /// 商品列表
        /// </summary>
        public List<SymeDorOrderDetail> OrderProducts { get; set; }
        /// <summary>
        /// 优惠明细
        /// </summary>
        public List<SymeDorOrderDiscount> OrderDiscounts { get; set; }
        /// <summary>
        /// 订单扩展信息
        /// </summary>
        public SymeDorOrderExt OrderExtInfo { get; set; }
    }
}
