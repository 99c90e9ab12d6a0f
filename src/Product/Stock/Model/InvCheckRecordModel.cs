/*
 * State of the stock-check record page: the time range and CheckNo as search input, the operator
 * types for the drop-down, the loaded rows, the chosen row's id and its detail.
 */
using System.Collections.ObjectModel;
using Prism.Mvvm;
using Product.Model;

namespace Product.Stock.Model
{
    /// <summary>
    /// 盘点记录页数据（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class InvCheckRecordModel : BindableBase
    {
        public string StartTimes { get; set; }

        public string EndTimes { get; set; }

        /// <summary>
        /// 搜索的盘点单号
        /// </summary>
        public string CheckNo { get; set; }

        public ObservableCollection<ComboxItemModel> OperatorTypeList { get; set; } = new ObservableCollection<ComboxItemModel>();

        public ObservableCollection<InvCheckRecord> RecordsList { get; set; } = new ObservableCollection<InvCheckRecord>();

        /// <summary>
        /// 选中记录的id
        /// </summary>
        public long? SelectListId { get; set; }

        public InvCheckDetailModel DetailInfo { get; set; } = new InvCheckDetailModel();

        public bool IsShowRecordsListData { get; set; }

        /// <summary>
        /// This flag is separate from DetailInfo.IsShowDetailInfoListData, and nothing here keeps
        /// the two flags in step.
        /// </summary>
        public bool IsShowDetailInfoListData { get; set; }
    }
}
