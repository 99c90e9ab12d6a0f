/*
 * Bindable detail of one stock-in or stock-out record; Fody weaves in the notifications. The
 * totals default to "0", so an empty record still shows zeros.
 */
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Stock.Model
{
    /// <summary>
    /// 出入库记录详情；属性名与 StockPrint 一致，打印小票由它转换得到
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class InStockDetailModel
    {
        public bool IsShowDetailInfoListData { get; set; }
        public bool IsShowInCheckOrResion { get; set; }
        public string BusinessNoText { get; set; }
        /// <summary>
        /// 标题中显示的 入库 / 出库 文字
        /// </summary>
        public string OperType { get; set; }
        public bool IsInStock { get; set; }
        public string SupplierNameItems { get; set; }
        public string BusinessNo { get; set; }
        /// <summary>
        /// BusinessType holds the raw type code; when printing, ProductStockPrintService turns the
        /// same-named field into TypeName through IntToTypeString.
        /// </summary>
        public string BusinessType { get; set; }
        public string BusinessTypeConvert { get; set; }
        public string CreateTime { get; set; }
        public string CreateUser { get; set; }
        /// <summary>
        /// The id is a string here, even though receipt ids elsewhere are nullable longs.
        /// </summary>
        public string Id { get; set; }
        public string OperateType { get; set; }
        public string SupplierName { get; set; }
        /// <summary>
        /// 合计种类数
        /// </summary>
        public string ProductCategoryNum { get; set; } = "0";
        public string ReceiptNo { get; set; }
        /// <summary>
        /// Starts empty, so a record with no product lines binds without null checks.
        /// </summary>
        public ObservableCollection<InvReceiptDetailInfo> ReceiptList { get; set; } = new ObservableCollection<InvReceiptDetailInfo>();
        public string Remark { get; set; }
        /// <summary>
        /// 合计数量
        /// </summary>
        public string Total { get; set; } = "0";
        /// <summary>
        /// 合计金额
        /// </summary>
        public string TotalPrice { get; set; } = "0";
        /// <summary>
        /// Same-named flag that ProductStockPrintService sets on StockPrint when
        /// PurchasePriceInquiry is not "1".
        /// </summary>
        public bool HidPurchasePrice { get; set; }
    }
}
