using Cashier.Common.Enums;
using PropertyChanged;
using System.Windows.Media.Imaging;

namespace Cashier.Main.Models
{
    /// <summary>
    /// Display state of the QR payment screen. The attribute makes every property raise change
    /// notifications, so bound controls refresh on each set. The QR code and the refresh button
    /// both start hidden.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class SharePayMainModel
    {
        /// <summary>
        /// 是否展示提示文字
        /// </summary>
        public bool IsOpenTipText { get; set; }

        /// <summary>
        /// 订单支付金额
        /// </summary>
        public decimal OrderAmt { get; set; }

        /// <summary>
        /// 收款方式
        /// </summary>
        public PaySource PaySource { get; set; }

        /// <summary>
        /// 支付二维码
        /// </summary>
        public BitmapImage QRCodeImage { get; set; }

        /// <summary>
        /// 支付剩余时间
        /// </summary>
        public string PayRemainingTime { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int OrderStatus { get; set; }

        /// <summary>
        /// 是否显示支付二维码
        /// </summary>
        public bool IsShowQrCode { get; set; } = false;

        /// <summary>
        /// 刷新按钮
        /// </summary>
        public bool IsRefreshBtn { get; set; } = false;
    }
}
