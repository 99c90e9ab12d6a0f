/*
 * Provides property-name strings that models pass when raising change notifications, so callers do
 * not type the literals. Each constant is built with nameof on itself, so its value always equals
 * its identifier. A notification only reaches bindings when the string matches the real property
 * name exactly, including case. When a model property is renamed, the constant here must be
 * renamed with it, otherwise notifications for the new name are never raised.
 */
namespace Cashier.Main.Models
{
    /// <summary>
    /// 统计报表模型通知属性变更时使用的属性名
    /// </summary>
    public static class AttributeNotifyPropertyChanged
    {
        /// <summary>
        /// nameof on the constant itself yields its own identifier, e.g. ChartDateTimes is the
        /// string "ChartDateTimes", so renaming the constant also changes the value.
        /// </summary>
        public const string ChartDateTimes = nameof(ChartDateTimes);
        public const string ChartLabels = nameof(ChartLabels);
        public const string ChartPointValues = nameof(ChartPointValues);
        public const string ChartValues = nameof(ChartValues);
        public const string CogsAmt = nameof(CogsAmt);
        public const string DiscountAmt = nameof(DiscountAmt);
        public const string DiscountedUnitPrice = nameof(DiscountedUnitPrice);
        public const string GrossProfit = nameof(GrossProfit);
        /// <summary>
        /// The underscore stays in the value, so this matches only a property named exactly I_S.
        /// </summary>
        public const string I_S = nameof(I_S);
        public const string InvCost = nameof(InvCost);
        public const string InvDataList = nameof(InvDataList);
        public const string InvQuantity = nameof(InvQuantity);
        /// <summary>
        /// Entries are ordered by name, which is why the Is-prefixed flags sit apart from the
        /// IsShow-prefixed ones.
        /// </summary>
        public const string IsDamagedQtyTips = nameof(IsDamagedQtyTips);
        public const string IsNegativeStockTips = nameof(IsNegativeStockTips);
        public const string IsShowBusinessSumTips = nameof(IsShowBusinessSumTips);
        public const string IsShowCostofSalesTips = nameof(IsShowCostofSalesTips);
        public const string IsShowDiscPriceTips = nameof(IsShowDiscPriceTips);
        public const string IsShowGrossProfit = nameof(IsShowGrossProfit);
        public const string IsShowInvCostTips = nameof(IsShowInvCostTips);
        public const string IsShowNetSalesTips = nameof(IsShowNetSalesTips);
        public const string IsShowOrderCountTips = nameof(IsShowOrderCountTips);
        public const string IsShowOrderDiscountTips = nameof(IsShowOrderDiscountTips);
        public const string IsShowProfitTips = nameof(IsShowProfitTips);
        public const string IsShowStockSalesRatioTips = nameof(IsShowStockSalesRatioTips);
        public const string IsShowSumProductInvTips = nameof(IsShowSumProductInvTips);
        public const string IsShowTotalProductValueTips = nameof(IsShowTotalProductValueTips);
        public const string IsZeroStockTips = nameof(IsZeroStockTips);
        public const string LineSeriesTitle = nameof(LineSeriesTitle);
        public const string LineSeriesUnit = nameof(LineSeriesUnit);
        public const string LossInvProductNum = nameof(LossInvProductNum);
        public const string MemberRechargeAmount = nameof(MemberRechargeAmount);
        public const string NetRevenues = nameof(NetRevenues);
        public const string OrderNum = nameof(OrderNum);
        public const string PaymentDistributionList = nameof(PaymentDistributionList);
        public const string ProfitAmt = nameof(ProfitAmt);
        public const string RefundAmt = nameof(RefundAmt);
        public const string RefundNum = nameof(RefundNum);
        public const string SaleCost = nameof(SaleCost);
        public const string SalesTrendList = nameof(SalesTrendList);
        public const string TotalPrice = nameof(TotalPrice);
        public const string TypeStr = nameof(TypeStr);
        public const string WasteQuantity = nameof(WasteQuantity);
        public const string WeekStr = nameof(WeekStr);
        /// <summary>
        /// The axis-related names follow the same rule: each must match its property's spelling
        /// exactly, e.g. "YStep", not "Ystep".
        /// </summary>
        public const string XStep = nameof(XStep);
        public const string YFormatter = nameof(YFormatter);
        public const string YMaxValue = nameof(YMaxValue);
        public const string YMinValue = nameof(YMinValue);
        public const string YStep = nameof(YStep);
        /// <summary>
        /// These are consts, so each value is copied into calling code at compile time; a changed
        /// value reaches that code only after it is rebuilt.
        /// </summary>
        public const string ZeroInvProductNum = nameof(ZeroInvProductNum);
    }
}
