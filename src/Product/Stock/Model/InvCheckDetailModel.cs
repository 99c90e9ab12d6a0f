/*
 * Holds one stock-check record's header and its product lines for the detail view. Each header
 * setter goes through BindableBase.SetProperty, which stores the value and raises PropertyChanged
 * only when it differs from the old one. CheckList is created once and starts empty. Adding or
 * removing lines notifies the view through the collection, but assigning a new collection raises
 * nothing. InvCheckRecordModel and RecordsModel each keep an instance as DetailInfo.
 */
using System.Collections.ObjectModel;
using Prism.Mvvm;

namespace Product.Stock.Model
{
    /// <summary>
    /// 盘点记录详情：单头和分页加载的商品明细
    /// </summary>
    public class InvCheckDetailModel : BindableBase
    {
        /// <summary>
        /// Nullable, so a record that was never set keeps null rather than 0.
        /// </summary>
        private long? _id;
        private string _checkNo;
        private string _checkTypeConvert;
        private string _createUser;
        private string _operateTime;
        private string _reason;
        /// <summary>
        /// Totals are display text, not numbers, so any sum or comparison must parse them first.
        /// </summary>
        private string _total;
        private string _totalPrice;
        /// <summary>
        /// Nothing here ties this flag to CheckList; whoever fills or clears the lines must set it
        /// as well.
        /// </summary>
        private bool _isShowDetailInfoListData;

        /// <summary>
        /// 盘点单id
        /// </summary>
        public long? Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }
        /// <summary>
        /// 盘点单号
        /// </summary>
        public string CheckNo
        {
            get => _checkNo;
            set => SetProperty(ref _checkNo, value);
        }
        /// <summary>
        /// 盘点类型
        /// </summary>
        public string CheckTypeConvert
        {
            get => _checkTypeConvert;
            set => SetProperty(ref _checkTypeConvert, value);
        }
        /// <summary>
        /// 操作人
        /// </summary>
        public string CreateUser
        {
            get => _createUser;
            set => SetProperty(ref _createUser, value);
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public string OperateTime
        {
            get => _operateTime;
            set => SetProperty(ref _operateTime, value);
        }
        /// <summary>
        /// 盘点原因
        /// </summary>
        public string Reason
        {
            get => _reason;
            set => SetProperty(ref _reason, value);
        }
        /// <summary>
        /// 盈亏数量合计
        /// </summary>
        public string Total
        {
            get => _total;
            set => SetProperty(ref _total, value);
        }
        /// <summary>
        /// 盈亏金额合计
        /// </summary>
        public string TotalPrice
        {
            get => _totalPrice;
            set => SetProperty(ref _totalPrice, value);
        }
        /// <summary>
        /// 是否显示明细列表
        /// </summary>
        public bool IsShowDetailInfoListData
        {
            get => _isShowDetailInfoListData;
            set => SetProperty(ref _isShowDetailInfoListData, value);
        }
        /// <summary>
        /// 商品明细
        /// </summary>
        public ObservableCollection<InvCheckProductDetailInfo> CheckList { get; set; } = new ObservableCollection<InvCheckProductDetailInfo>();
    }
}
