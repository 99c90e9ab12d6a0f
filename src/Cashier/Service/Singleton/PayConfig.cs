/*
 * Holds payment-screen flags shared across the application in one lazily created instance reached
 * through Instance. IsPay is the only member that raises PropertyChanged, and only when its value
 * actually changes, so bindings see a payment start and end. The other flags are plain public
 * fields that raise no notification.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Cashier.Service.Singleton
{
    /// <summary>
    /// 支付配置信息
    /// 懒加载单例模式
    /// </summary>
    public class PayConfig : INotifyPropertyChanged
    {
        private bool _isPay = false;
        /// <summary>
        /// 是否处于支付中
        /// </summary>
        public bool IsPay { get => _isPay; set { if (_isPay != value) { _isPay = value; OnPropertyChanged(); } } }
        /// <summary>
        /// 网络模式
        /// </summary>
        public bool IsOnlineMode = true;
        /// <summary>
        /// 是否存在刷新订单
        /// </summary>
        public bool IsRefreshOrder = false;
        /// <summary>
        /// 是否使用二维码支付
        /// </summary>
        public bool IsQRCodePay = false;
        /// <summary>
        /// 是否分享二维码支付
        /// </summary>
        public bool IsSharePay = false;
        public const string PayEmptyMsg = "请选购商品";
        public const string PayAmountEmptyMsg = "应收金额为0无法支付";
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the instance on the first read of Instance.
        /// Concurrent first reads get the same object.
        /// </summary>
        private static readonly Lazy<PayConfig> _instance = new Lazy<PayConfig>(() => new PayConfig());

        public static PayConfig Instance
        {
            get { return _instance.Value; }
        }

        private PayConfig()
        {
            // 私有构造函数，确保在外部不能直接实例化
        }
    }
}
