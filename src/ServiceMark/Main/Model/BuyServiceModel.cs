/*
 * Holds the bindable state of the online purchase page: the service and specification chosen and
 * how many, what remains of that service, the order and its payment QR code, the activation-code
 * alternative, and flags the view uses to show or hide parts. ItemList and SkuList start as empty
 * collections, so bindings never see null for them; the other reference properties start null.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace ServiceMark.Main.Model
{
    /// <summary>
    /// 在线购买服务页的数据（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class BuyServiceModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; set; }

        /// <summary>
        /// 开通方式：扫码支付、激活码
        /// </summary>
        public ObservableCollection<ComboxItemInfo> ItemList { get; set; } = new ObservableCollection<ComboxItemInfo>();

        public long ProductSpuId { get; set; }

        public string ProductSpuCode { get; set; }

        public long ProductSkuId { get; set; }

        public SpuInfo SpuInfo { get; set; }

        /// <summary>
        /// Changing items in this same collection updates bound lists directly; assigning a new
        /// collection to the property needs a property-change notification instead.
        /// </summary>
        public ObservableCollection<SkuInfo> SkuList { get; set; } = new ObservableCollection<SkuInfo>();

        /// <summary>
        /// 选中的规格
        /// </summary>
        public SkuInfo SkuInfo { get; set; }

        /// <summary>
        /// 购买数量
        /// </summary>
        public int BuyNum { get; set; }

        /// <summary>
        /// 剩余天数、次数或倒计时文字
        /// </summary>
        public string ExpireDate { get; set; }

        public string RemainingTbText { get; set; }

        public bool IsShowRemainingTbText { get; set; }

        public bool IsShowRemainingDay { get; set; }

        public bool IsShowTimeUnit { get; set; }

        public string OrderNo { get; set; }

        /// <summary>
        /// Amount is decimal, so money values keep exact cents.
        /// </summary>
        public decimal Amount { get; set; }

        public string PayUrl { get; set; }

        public string PayStatus { get; set; }

        /// <summary>
        /// A WPF BitmapImage belongs to the thread that created it unless it is frozen, so set it
        /// from the UI thread.
        /// </summary>
        public BitmapImage PayQrCodeImg { get; set; }

        /// <summary>
        /// 扫码支付（true）或激活码（false）
        /// </summary>
        public bool IsOffLineBuy { get; set; }

        public bool IsFreeType { get; set; }

        public bool IsShowNoMessage { get; set; }

        public bool IsShowRefreshQrCodeBtn { get; set; }

        public bool IsPaying { get; set; }

        public bool IsPayTimeOut { get; set; }

        public bool IsError { get; set; }

        public string ActivationCode { get; set; }

        /// <summary>
        /// 从服务市场进入时为 true
        /// </summary>
        public bool IsServiceMark { get; set; }

        public string FunctionCode { get; set; }
    }
}
