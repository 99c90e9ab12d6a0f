/*
 * A ListBox for an order's product list that wraps each item in an OrderProductListItem, a
 * distinct container type that styles can target. Header is a plain property with a default column
 * caption.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 订单记录中 商品列表，
    /// </summary>
    /// 
    public class OrderProductList : ListBox
    {
        public string Header { get; set; } = "品名";
        /// <summary>
        /// Returning the subclass lets an implicit style keyed on OrderProductListItem apply to
        /// this list only.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new OrderProductListItem();
        }

    }

    /// <summary>
    /// 订单记录中 商品列表，每一个商品
    /// </summary>
    public class OrderProductListItem : ListBoxItem
    {
    }
}
