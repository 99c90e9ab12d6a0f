using System;
using Prism.Mvvm;

namespace Product.Model.Stock
{
    /// <summary>
    /// One line of a stock check. Editing the counted stock or the purchase price calls Changed,
    /// which recomputes the gain/loss.
    /// </summary>
    public class ProductInventoryDto : BindableBase
    {
        private bool _isChecked;
        private string _afterInventory;
        private string _afterPurchasePrice;
        private decimal _profitLossCount;
        private decimal _profitLossAmount;

        /// <summary>
        /// 库存记录id
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 商品id
        /// </summary>
        public long ProductId { get; set; }
        /// <summary>
        /// 规格id
        /// </summary>
        public long SpecId { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string PName { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string BarCode { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string PuName { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverImageAddress { get; set; }
        /// <summary>
        /// 称重方式
        /// </summary>
        public int WeightWay { get; set; }
        /// <summary>
        /// 当前库存
        /// </summary>
        public decimal InvNum { get; set; }
        /// <summary>
        /// 平均进货价
        /// </summary>
        public decimal AvgPurchasePrice { get; set; }
        /// <summary>
        /// 最近进货价
        /// </summary>
        public decimal LastPurchasePrice { get; set; }
        /// <summary>
        /// 盘点前进货价
        /// </summary>
        public string PurchasePrice { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        /// <summary>
        /// 盘点后库存
        /// </summary>
        public string AfterInventory
        {
            get => _afterInventory;
            set
            {
                if (SetProperty(ref _afterInventory, value)) Changed?.Invoke(this);
            }
        }

        /// <summary>
        /// 盘点后进货价
        /// </summary>
        public string AfterPurchasePrice
        {
            get => _afterPurchasePrice;
            set
            {
                if (SetProperty(ref _afterPurchasePrice, value)) Changed?.Invoke(this);
            }
        }

        /// <summary>
        /// 盈亏数量
        /// </summary>
        public decimal ProfitLossCount
        {
            get => _profitLossCount;
            set => SetProperty(ref _profitLossCount, value);
        }

        /// <summary>
        /// 盈亏金额
        /// </summary>
        public decimal ProfitLossAmount
        {
            get => _profitLossAmount;
            set => SetProperty(ref _profitLossAmount, value);
        }

        /// <summary>
        /// 盘点后库存或进货价变化时回调
        /// </summary>
        public Action<ProductInventoryDto> Changed { get; set; }
    }
}
