/*
 * A removable payment-line control. It exposes a name, an amount, a number and a coupon number as
 * change-notifying properties for XAML bindings. When its delete button is clicked, it passes
 * itself to a callback supplied by the caller.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Assests
{
    /// <summary>
    /// OtherPayMethod.xaml 的交互逻辑
    /// </summary>
    
    public partial class OtherPayMethod : UserControl, INotifyPropertyChanged
    {
        private string _payName;
        private decimal _payAmount;
        private string _payNo;
        private string _couponNo;

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayName
        {
            get => _payName;
            set
            {
                // Ordinal comparison, so setting the same string again raises no PropertyChanged.
                if (string.Equals(_payName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _payName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayAmount
        {
            get => _payAmount;
            set
            {
                // decimal.Equals compares values, so 1.0 and 1.00 count as equal and raise
                // nothing.
                if (decimal.Equals(_payAmount, value))
                {
                    return;
                }
                _payAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 优惠券号
        /// </summary>
        public string PayNo
        {
            get => _payNo;
            set
            {
                if (string.Equals(_payNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _payNo = value;
                OnPropertyChanged();
            }
        }
        
        public string CouponNo
        {
            get => _couponNo;
            set
            {
                if (string.Equals(_couponNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _couponNo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 删除支付方式
        /// </summary>
        private Action<OtherPayMethod> DeletePayMethod;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 其他支付方式构造函数
        /// </summary>
        /// <param name="payName"></param>
        /// <param name="payAmount"></param>
        /// <param name="payNo"></param>
        /// <param name="deleteCallBack"></param>
        /// <param name="couponNo"></param>
        public OtherPayMethod(string payName, decimal payAmount, string payNo, Action<OtherPayMethod> deleteCallBack,string couponNo="")
        {
            // InitializeComponent runs before the setters. Each setter raises PropertyChanged only
            // when its value differs from the field's default.
            InitializeComponent();
            PayName = payName;
            PayAmount = payAmount;
            PayNo = payNo;
            // If the callback is null, the delete button does nothing.
            DeletePayMethod = deleteCallBack;
            // The default empty string differs from the null field, so it still raises
            // PropertyChanged.
            CouponNo = couponNo;
        }

        /// <summary>
        /// 删除支付方式
        /// </summary>
        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            if (DeletePayMethod != null)
            {
                DeletePayMethod(this);
            }
        }

        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter can call this
        /// with no argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
