/*
 * User control whose dependency properties carry a pending order's goods list, payment types,
 * member flag, order time and receivable amount for binding. Assigning a goods collection triggers
 * a change callback that recomputes TotalCount as the sum of each item's GoodsQuantity. TotalCount
 * follows only the collection instance that is assigned: adding or removing items in that same
 * ObservableCollection does not rerun the callback, because no collection-changed handler is
 * attached.
 */
using Order.Main.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Order.Main.Views
{
    /// <summary>
    /// PendingOrderGoodsItem.xaml 的交互逻辑
    /// </summary>
    public partial class PendingOrderGoodsItem : UserControl
    {
        public PendingOrderGoodsItem()
        {
            InitializeComponent();
        }

        public ObservableCollection<GoodsInfo> GoodsInfoList
        {
            get { return (ObservableCollection<GoodsInfo>)GetValue(GoodsInfoListProperty); }
            set { SetValue(GoodsInfoListProperty, value); }
        }

        /// <summary>
        /// Registered with no default value, so the list starts as null and the callback first runs
        /// when a collection is assigned.
        /// </summary>
        public static readonly DependencyProperty GoodsInfoListProperty =
                    DependencyProperty.Register("GoodsInfoList", typeof(ObservableCollection<GoodsInfo>), typeof(PendingOrderGoodsItem),
                    new PropertyMetadata(OnGoodsInfoListChanged));

        /// <summary>
        /// Runs on every GoodsInfoList change. If the new value is null or not a goods collection,
        /// TotalCount keeps its previous value. Example: item quantities 2, 3 and 1 give TotalCount
        /// 6, and an empty collection gives 0.
        /// </summary>
        private static void OnGoodsInfoListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PendingOrderGoodsItem itemView)
            {
                if (e.NewValue is ObservableCollection<GoodsInfo> newCollection)
                {
                    itemView.TotalCount = newCollection.Sum(x => x.GoodsQuantity);
                }
            }
        }

        public ObservableCollection<PayTypeInfo> PayTypeInfoList
        {
            get { return (ObservableCollection<PayTypeInfo>)GetValue(PayTypeInfoListProperty); }
            set { SetValue(PayTypeInfoListProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so the list defaults to null and has no change callback.
        /// </summary>
        public static readonly DependencyProperty PayTypeInfoListProperty =
                    DependencyProperty.Register("PayTypeInfoList", typeof(ObservableCollection<PayTypeInfo>), typeof(PendingOrderGoodsItem));


        public bool IsMember
        {
            get { return (bool)GetValue(IsMemberProperty); }
            set { SetValue(IsMemberProperty, value); }
        }
        public static readonly DependencyProperty IsMemberProperty =
                    DependencyProperty.Register("IsMember", typeof(bool), typeof(PendingOrderGoodsItem), new PropertyMetadata(false));

        public DateTime OrderTime
        {
            get { return (DateTime)GetValue(OrderTimeProperty); }
            set { SetValue(OrderTimeProperty, value); }
        }
        /// <summary>
        /// Starts as DateTime's default value until a binding or caller sets it.
        /// </summary>
        public static readonly DependencyProperty OrderTimeProperty =
                    DependencyProperty.Register("OrderTime", typeof(DateTime), typeof(PendingOrderGoodsItem), new PropertyMetadata(default(DateTime)));


        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set { SetValue(TotalCountProperty, value); }
        }
        /// <summary>
        /// Written by the goods-list callback, so a value set directly is overwritten on the next
        /// goods-list assignment.
        /// </summary>
        public static readonly DependencyProperty TotalCountProperty =
                    DependencyProperty.Register("TotalCount", typeof(int), typeof(PendingOrderGoodsItem), new PropertyMetadata(0));


        public decimal ReceivableAmount
        {
            get { return (decimal)GetValue(ReceivableAmountProperty); }
            set { SetValue(ReceivableAmountProperty, value); }
        }
        /// <summary>
        /// Starts at zero, and nothing in this control computes it, so it shows only what is bound
        /// or set.
        /// </summary>
        public static readonly DependencyProperty ReceivableAmountProperty =
                    DependencyProperty.Register("ReceivableAmount", typeof(decimal), typeof(PendingOrderGoodsItem), new PropertyMetadata(decimal.Zero));

    }
}
