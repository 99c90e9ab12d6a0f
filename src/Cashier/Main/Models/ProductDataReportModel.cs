/*
 * Holds the bindable state of a product sales report: totals from StatisticsBase plus discount,
 * sale and refund figures, the chosen product type and category level, and the ranked rows for the
 * product and category lists. ProductVolumeInfo is one such row, and its attribute weaves in
 * change notification so that edits made after binding reach the view.
 */
using Cashier.Common;
using PropertyChanged;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Cashier.Main.Models
{
    public class ProductDataReportModel : StatisticsBase
    {
        public decimal DiscountAmt { get; set; }

        public decimal RefundNum { get; set; }

        public decimal SaleNum { get; set; }

        public string ProductVolumeName { get; set; }

        public string ProductType { get; set; }

        public bool IsCheckNetSalesAmt { get; set; }

        public bool IsCheckSaleNum { get; set; }

        public bool IsCheckRefundNum { get; set; }

        public bool IsShowAllBtn { get; set; }

        /// <summary>
        /// Created with the model, so callers can add rows at once without a null check.
        /// </summary>
        public ObservableCollection<ProductVolumeInfo> ProductVolumeList { get; set; } = new ObservableCollection<ProductVolumeInfo>();

        public bool IsShowNoData { get; set; }

        public bool IsShowCategoryBtn { get; set; }

        public string CategoryLevel { get; set; }

        public ObservableCollection<ProductVolumeInfo> CategoryVolumeList { get; set; } = new ObservableCollection<ProductVolumeInfo>();

        public ObservableCollection<ComboxInfo> ProductTypeList { get; set; } = new ObservableCollection<ComboxInfo>();
    }

    [AddINotifyPropertyChangedInterface]
    public class ProductVolumeInfo
    {
        public int No { get; set; }

        public string ProductName { get; set; }

        public string CategoryName { get; set; }

        public decimal NetSalesAmtProp { get; set; }

        /// <summary>
        /// This amount is text rather than a number, unlike the other amounts, so any formatting is
        /// done where it is set.
        /// </summary>
        public string SaleAmount { get; set; }

        public decimal SaleNumProp { get; set; }

        public decimal SaleNum { get; set; }

        public decimal RefundNum { get; set; }

        public decimal RefundNumProp { get; set; }
    }
}
