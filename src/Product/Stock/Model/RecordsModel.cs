/*
 * Page state for in/out stock and waste records: the search range and number, the drop-down
 * options, the loaded rows, the selected detail and the in/out totals. It reuses InvCheckRecord
 * rows and InvCheckDetailModel from the stock-check page.
 */
using System.Collections.ObjectModel;
using Prism.Mvvm;
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Stock;

namespace Product.Stock.Model
{
    /// <summary>
    /// 出入库/报损记录页数据（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class RecordsModel : BindableBase
    {
        /// <summary>
        /// 当前记录类型
        /// </summary>
        public BusinessTypeEnum CurrentType { get; set; }

        public string OperType { get; set; }

        public string SeachTextPlaceholder { get; set; }

        public string StartTimes { get; set; }

        public string EndTimes { get; set; }

        /// <summary>
        /// 搜索的单号
        /// </summary>
        public string CheckNo { get; set; }

        public ObservableCollection<ComboxItemModel> OperatorTypeList { get; set; } = new ObservableCollection<ComboxItemModel>();

        public ObservableCollection<InvCheckRecord> RecordsList { get; set; } = new ObservableCollection<InvCheckRecord>();

        public InvCheckDetailModel DetailInfo { get; set; } = new InvCheckDetailModel();

        /// <summary>
        /// Unlike the collections, this starts null, so bindings to its members show nothing until
        /// it is assigned.
        /// </summary>
        public InOutStockTotalInfo InOutStockTotalInfo { get; set; }

        public bool IsShowRecordsListData { get; set; }

        public bool IsShowDetailInfoListData { get; set; }
    }
}
