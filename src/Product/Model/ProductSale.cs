/*
 * Display-only rows for a list of orders, each holding its items and WPF Visibility values that
 * the view binds to directly.
 */
using System.Collections.Generic;
using System.Windows;

namespace Product.Model
{
    /// <summary>
    /// 统计途销的订单（一张单）
    /// </summary>
    public class ShowPosOrderItem
    {
        public long Id { get; set; }
        public string Date { get; set; }
        public string Person { get; set; }
        public decimal TotalCount { get; set; }
        public string TotalPrice { get; set; }
        public Visibility TotalVisibility { get; set; }
        /// <summary>
        /// Starts as an empty list, so items can be added without a null check.
        /// </summary>
        public List<OrderItem> OrderItems { get; set; } = new List<OrderItem>();
    }
    public class OrderItem
    {
        public string Name { get; set; }
        public string Price { get; set; }
        public string Count { get; set; }
        public Visibility EllipsisVisibility { get; set; }
        /// <summary>
        /// Prices stay collapsed unless a caller changes this.
        /// </summary>
        public Visibility PriceVisibility { get; set; } = Visibility.Collapsed;
    }
}
