/*
 * View state for editing one batch's expiry warning; Fody weaves change notifications into every
 * auto-property, so bindings update.
 */
using Product.Model;
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Stock.Model
{
    /// <summary>
    /// 批次保质期预警：正在编辑的批次、保质期及其单位、
    /// 预警方式和生产日期（yyyy-MM-dd）
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class BatchNoExpireWarnModel
    {
        /// <summary>
        /// Starts as an empty ExpireInfo, so bindings to its fields have a target before a batch is
        /// assigned.
        /// </summary>
        public ExpireInfo ExpireInfo { get; set; } = new ExpireInfo();
        /// <summary>
        /// Shelf-life unit choices; SelectSellByDate holds the one that was picked.
        /// </summary>
        public ObservableCollection<LabelInfo> SellByDateList { get; set; } = new ObservableCollection<LabelInfo>();
        public LabelInfo SelectSellByDate { get; set; }
        public string ProductSpecId { get; set; }
        public string ExpireDays { get; set; }
        public string ExpireType { get; set; }
        public string CustomShelfLife { get; set; }
        public string ShelfLifeWarning { get; set; }
        public bool IsCloseExpire { get; set; }
        public bool IsExpireShelfLife { get; set; }
        public bool IsCustomExpire { get; set; }
        public string ProductionDate { get; set; }
    }
}
