/*
 * Holds the bindable data for one order's display: the order time, member flag, receivable total,
 * goods lines, payment lines, and the order entity with its payment flows. PendingOrderInfo
 * derives from Prism's BindableBase, and each setter raises PropertyChanged only when the new
 * value differs, so bound views refresh only on real changes. GoodsInfo and PayTypeInfo are plain
 * rows with no change notification, so editing their properties after binding does not update the
 * view; only adding, removing or replacing items in the observable collections does. FilterParam
 * carries the order search criteria, all as strings except OrderType.
 */
using Order.Core.Enums;
using Order.Core.Models.OrderEntitys;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Order.Main.Models
{
    /// <summary>
    /// 订单详情
    /// </summary>
    public class PendingOrderInfo : BindableBase
    {
        /// <summary>
        /// 下单时间
        /// </summary>   
        private DateTime _orderCreateTime;
        public DateTime OrderCreateTime
        {
            get => _orderCreateTime;
            set
            {
                // The early return comes before SetProperty, so assigning the same time raises no
                // notification.
                if (DateTime.Equals(_orderCreateTime, value))
                    return;

                SetProperty(ref _orderCreateTime, value);
            }
        }

        /// <summary>
        /// 是否会员
        /// </summary>  
        private bool _isMember;
        public bool IsMember
        {
            get => _isMember;
            set
            {
                if (_isMember == value)
                    return;

                SetProperty(ref _isMember, value);
            }
        }
        /// <summary>
        /// 应收总数
        /// </summary>
        private decimal receivableAmount;
        public decimal ReceivableAmount
        {
            get => receivableAmount;
            set
            {
                if (decimal.Equals(receivableAmount, value))
                    return;

                // The field is assigned directly and the notification is raised by hand. Because
                // decimal equality ignores scale, setting 12.50 when the field holds 12.5 returns
                // above and does not notify.
                receivableAmount = value;

                OnPropertyChanged(nameof(ReceivableAmount));

            }
        }

        /// <summary>
        /// 商品列表
        /// </summary>
        private ObservableCollection<GoodsInfo> goodsInfoList = new ObservableCollection<GoodsInfo>();

        /// <summary>
        /// Starts as an empty collection, so bindings see no items rather than null until a list is
        /// assigned.
        /// </summary>
        public ObservableCollection<GoodsInfo> GoodsInfoList
        {
            get => goodsInfoList;
            set
            {
                // Object.Equals compares these collections by reference, so assigning a different
                // collection with the same items still replaces it and notifies. Adding to or
                // removing from the current collection notifies only through its own
                // CollectionChanged.
                if (Object.Equals(goodsInfoList, value))
                    return;

                goodsInfoList = value;

                OnPropertyChanged(nameof(GoodsInfoList));

            }
        }

        /// <summary>
        /// 支付列表
        /// </summary>
        private ObservableCollection<PayTypeInfo> payTypeInfoList = new ObservableCollection<PayTypeInfo>();

        public ObservableCollection<PayTypeInfo> PayTypeInfoList
        {
            get => payTypeInfoList;
            set
            {
                if (Object.Equals(payTypeInfoList, value))
                    return;

                payTypeInfoList = value;

                OnPropertyChanged(nameof(PayTypeInfoList));

            }
        }

        /// <summary>
        /// 订单实体
        /// </summary>
        private SymeDorOrder posOrder;

        public SymeDorOrder PosOrder
        {
            get => posOrder;
            set
            {
                if (Object.Equals(posOrder, value))
                    return;

                posOrder = value;

                OnPropertyChanged(nameof(PosOrder));

            }
        }

        /// <summary>
        /// 当前支付流水
        /// </summary>
        private List<SymeDorOrderFlow> payFlow;

        /// <summary>
        /// Exposes the payFlow field under a different name, and the notification uses
        /// PosOrderFlow, the name bindings see. It starts as null, and because it is a plain List,
        /// adding or removing flows does not notify; only assigning a new list does.
        /// </summary>
        public List<SymeDorOrderFlow> PosOrderFlow
        {
            get => payFlow;
            set
            {
                if (Object.Equals(payFlow, value))
                    return;

                payFlow = value;

                OnPropertyChanged(nameof(PosOrderFlow));

            }
        }

    }
    /// <summary>
    /// 商品详情
    /// </summary>
    public class GoodsInfo
    {
        public string GoodsName { get; set; }

        public int GoodsQuantity { get; set; }

        public string UnitName { get; set; }

        public System.Windows.Thickness TemplateMargin { get; set; }
    }

    /// <summary>
    /// 支付类型
    /// </summary>
    public class PayTypeInfo
    {
        /// <summary>
        /// PaymentType holds text, while PmSign holds a value of the PaymentType enum, a type that
        /// shares this property's name.
        /// </summary>
        public string PaymentType { get; set; }

        public decimal Amount { get; set; }

        public PaymentType PmSign { get; set; }
    }

    /// <summary>
    /// 筛选订单参数
    /// </summary>
    public class FilterParam
    {
        public string OrderNo { get; set; }

        public string TimeRange { get; set; }

        /// <summary>
        /// Start and end times are kept as strings, like TimeRange, not as DateTime values.
        /// </summary>
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public int OrderType { get; set; }

        public string OrderStatus { get; set; }

        public string OrderSourceCode { get; set; }

        public string PayTypeCode { get; set; }



    }
}
