/*
 * Describes one purchasable service: its id, name, picture URL, introduction, sale mode, use
 * status, expiry and usage figures. Expiry and usage values are kept as strings, so parsing and
 * formatting fall to whoever displays them.
 */
using System.ComponentModel;

namespace ServiceMark.Main.Model
{
    /// <summary>
    /// 服务商品信息（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class SpuInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public long ProductSpuId { get; set; }

        public string ProductName { get; set; }

        public string MainPicUrl { get; set; }

        public string Introduction { get; set; }

        /// <summary>
        /// 售卖模式，"3" 为按次数
        /// </summary>
        public string SaleModel { get; set; }

        public int UseStatus { get; set; }

        public string ExpirationTime { get; set; }

        public string FuncUsage { get; set; }

        /// <summary>
        /// 剩余用量
        /// </summary>
        public string FuncResidualUsage { get; set; }

        /// <summary>
        /// 用量单位
        /// </summary>
        public string UnitConvert { get; set; }
    }
}
