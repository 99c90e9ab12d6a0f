/*
 * One row of a record list, used alike for stock-check, in/out and waste records through
 * InvCheckRecordModel and RecordsModel. The properties are plain auto-properties with no
 * SetProperty call here.
 */
using System.Collections.ObjectModel;
using Prism.Mvvm;

namespace Product.Stock.Model
{
    /// <summary>
    /// 盘点/出入库/报损记录列表中的一条（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class InvCheckRecord : BindableBase
    {
        public long? Id { get; set; }

        public string CheckNo { get; set; }

        public string CheckTypeConvert { get; set; }

        public string CreateUser { get; set; }

        public string OperateTime { get; set; }

        /// <summary>
        /// These are strings, like the same-named fields of InvCheckDetailModel, so values can be
        /// copied across without conversion.
        /// </summary>
        public string Total { get; set; }

        public string TotalPrice { get; set; }

        /// <summary>
        /// 汇总数（种类数）
        /// </summary>
        public string SumTotal { get; set; }

        public string ProductCategoryNum { get; set; }

        public bool IsShowTotalNum { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck { get; set; }

        /// <summary>
        /// 最多三行商品，多出时第四行为 "…"
        /// </summary>
        public ObservableCollection<InvCheckItem> InvCheckItemList { get; set; } = new ObservableCollection<InvCheckItem>();
    }
}
