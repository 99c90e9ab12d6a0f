using System.Collections.ObjectModel;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 售后单商品
    /// </summary>
    public class AfterSaleOrderDish
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// This class has no Fody attribute and does not implement INotifyPropertyChanged, so
        /// changes made after binding do not refresh the view.
        /// </summary>
        private decimal amt;

        /// <summary>
        /// 支付金额。数量*单价。不展示，不用画到UI上。这个Amt还有别的用途，别动。
        /// </summary>
        public decimal Amt
        {
            // Rounded on read only: a stored 13.005 reads 13.00 (midpoint to even).
            get => decimal.Round(amt, 2);
            set => amt = value;
        }

        /// <summary>
        /// 商品标签，优惠折扣什么的
        /// </summary>

        /// <summary>
        /// 商品标签，优惠折扣什么的
        /// </summary>
        public ObservableCollection<TagLabel> Label { get; set; } = new ObservableCollection<TagLabel>() { };
    }
}
