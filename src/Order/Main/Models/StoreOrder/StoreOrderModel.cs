/*
 * Bindable view model for one store order's transaction record: it pairs the order's detail model
 * with the display flags, discount names, amounts and lists that a view binds to. Every setter
 * returns early on an equal value and otherwise calls Prism's SetProperty, which stores the value
 * and raises PropertyChanged. Nothing here computes one value from another, so whoever fills the
 * model decides which flags are on and keeps each flag consistent with the name, amount and list
 * it governs.
 */
using System.Collections.Generic;
using Order.Main.Models.Entities;
using Prism.Mvvm;

namespace Order.Main.Models.StoreOrder
{
    /// <summary>
    /// 门店订单信息
    /// </summary>
    public class StoreOrderModel : BindableBase
    {
        private OrderDetailModel _orderDetail;
        private bool isShowProductLine;
        private bool isShowRefundProductLine;
        private bool showNoDetail;
        private bool _showDiscAmt;
        /// <summary>
        /// Goes with _discDetailModels for several discount rows, while _discDetailName and discAmt
        /// hold a single row; changing the flag neither clears nor fills either side.
        /// </summary>
        private bool _isDiscDetailList;
        private string _discDetailName;
        private decimal discAmt;
        private List<DiscDetailModel> _discDetailModels;
        private bool showRefundButton;
        /// <summary>
        /// The same arrangement applies to the paid-amount discounts: this flag goes with
        /// _payDiscList, while payDiscName and payDiscAmt hold a single row.
        /// </summary>
        private bool _isPayDiscDetailList;
        private List<DiscDetailModel> _payDiscList;
        private string payDiscName;
        private decimal payDiscAmt;
        private bool isShwoCustomerPayableAmt;

        /// <summary>
        /// 订单主信息
        /// </summary>
        public OrderDetailModel OrderDetail
        {
            get => _orderDetail;
            set
            {
                // Replacing the detail with another instance notifies OrderDetail; changes made
                // inside the current instance raise nothing on this model.
                if (_orderDetail == value) return;
                SetProperty(ref _orderDetail, value);
            }
        }

        /// <summary>
        /// 是否显示交易记录-订单商品小项
        /// </summary>
        public bool IsShowProductLine
        {
            get => isShowProductLine;
            set
            {
                if (isShowProductLine == value) return;
                // Independent of IsShowRefundProductLine and ShowNoDetail, so both product lines,
                // or neither, can be flagged at once.
                SetProperty(ref isShowProductLine, value);
            }
        }

        /// <summary>
        /// 是否显示交易记录-退货商品小项
        /// </summary>
        public bool IsShowRefundProductLine
        {
            get => isShowRefundProductLine;
            set
            {
                if (isShowRefundProductLine == value) return;
                SetProperty(ref isShowRefundProductLine, value);
            }
        }

        /// <summary>
        /// 是否显示无小订单详情
        /// </summary>
        public bool ShowNoDetail
        {
            get => showNoDetail;
            set
            {
                if (showNoDetail == value) return;
                SetProperty(ref showNoDetail, value);
            }
        }

        /// <summary>
        /// 显示交易记录-优惠栏位
        /// </summary>
        public bool ShowDiscAmt
        {
            get => _showDiscAmt;
            set
            {
                if (_showDiscAmt == value) return;
                SetProperty(ref _showDiscAmt, value);
            }
        }

        /// <summary>
        /// 交易记录-是否显示优惠多项
        /// </summary>
        public bool IsDiscDetailList
        {
            get => _isDiscDetailList;
            set
            {
                if (_isDiscDetailList == value) return;
                SetProperty(ref _isDiscDetailList, value);
            }
        }

        /// <summary>
        /// 交易记录-优惠单项名称
        /// </summary>
        public string DiscDetailName
        {
            get => _discDetailName;
            set
            {
                if (_discDetailName == value) return;
                // Strings compare by value, so assigning an equal name from another source raises
                // nothing.
                SetProperty(ref _discDetailName, value);
            }
        }

        /// <summary>
        /// 交易记录-优惠单项金额
        /// </summary>
        public decimal DiscAmt
        {
            get => discAmt;
            set
            {
                if (discAmt == value) return;
                // Decimal == ignores scale, so setting 3.0 and then 3.00 raises no change, and the
                // stored value keeps the first scale.
                SetProperty(ref discAmt, value);
            }
        }

        /// <summary>
        /// 交易记录-优惠多项金额
        /// </summary>
        public List<DiscDetailModel> DiscDetailModels
        {
            get => _discDetailModels;
            set
            {
                // List equality is by reference: a new list notifies, while editing the current
                // list in place does not.
                if (Equals(_discDetailModels, value)) return;
                SetProperty(ref _discDetailModels, value);
            }
        }


        /// <summary>
        /// 是否显示退款按钮
        /// </summary>
        public bool ShowRefundButton
        {
            get => showRefundButton;
            set
            {
                if (showRefundButton == value) return;
                // Stored as given; this model does not check the order or its refund state before
                // the flag is set.
                SetProperty(ref showRefundButton, value);
            }
        }

        /// <summary>
        /// 交易记录-实付显示优惠详情
        /// </summary>
        public bool IsPayDiscDetailList
        {
            get => _isPayDiscDetailList;
            set
            {
                if (_isPayDiscDetailList == value) return;
                SetProperty(ref _isPayDiscDetailList, value);
            }
        }
        /// <summary>
        /// 交易记录-实付显示优惠详情集合
        /// </summary>
        public List<DiscDetailModel> PayDiscList
        {
            get => _payDiscList;
            set
            {
                if (Equals(_payDiscList, value)) return;
                // As with DiscDetailModels, only a new list instance notifies; null can be
                // assigned and compares equal to a stored null, so setting null over null is
                // skipped.
                SetProperty(ref _payDiscList, value);
            }
        }

        /// <summary>
        /// 交易记录-实付优惠单项名称
        /// </summary>
        public string PayDiscName
        {
            get => payDiscName;
            set
            {
                if (payDiscName == value) return;
                SetProperty(ref payDiscName, value);
            }
        }

        /// <summary>
        /// 交易记录-实付优惠单项金额
        /// </summary>
        public decimal PayDiscAmt
        {
            get => payDiscAmt;
            set
            {
                if (payDiscAmt == value) return;
                // Kept separate from DiscAmt; setting one never updates the other.
                SetProperty(ref payDiscAmt, value);
            }
        }

        /// <summary>
        /// 收款方式单项名称：显示应收款
        /// </summary>
        public bool IsShwoCustomerPayableAmt
        {
            get => isShwoCustomerPayableAmt;
            set
            {
                if (isShwoCustomerPayableAmt == value) return;
                SetProperty(ref isShwoCustomerPayableAmt, value);
            }
        }
    }
}
