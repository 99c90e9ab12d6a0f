/*
 * Header and lines of one waste record, with change notification woven into every setter by Fody's
 * attribute. WasteList starts as an empty collection, so it is not null until something replaces
 * it.
 */
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Stock.Model
{
    /// <summary>
    /// 报损记录详情；属性名与 PrintWasteDetailModel 一致，打印小票由它转换得到
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class InvWasteDetailModel
    {
        public bool IsShowDetailInfoListData { get; set; }
        public long? Id { get; set; }
        public string CreateUser { get; set; }
        public string WasteNo { get; set; }
        public string WasteReason { get; set; }
        /// <summary>
        /// 报损种类数
        /// </summary>
        public string WasteSpecies { get; set; }
        public string WasteTime { get; set; }
        public string WasteTypeConvert { get; set; }
        /// <summary>
        /// These totals are decimal, unlike the text totals of InvCheckDetailModel.
        /// </summary>
        public decimal Total { get; set; }
        public decimal TotalPrice { get; set; }
        public bool HidPurchasePrice { get; set; }
        public ObservableCollection<InvWasteDetailInfo> WasteList { get; set; } = new ObservableCollection<InvWasteDetailInfo>();
    }
}
