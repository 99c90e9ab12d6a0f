/*
 * Builds a shift-handover receipt for one shift ID and sends it to the injected printer service.
 * It first reads the shift log and stops if none exists. It then reads the shift's item rows and
 * turns them into summary tuples of name, quantity text and amount text. Product and category rows
 * are loaded only when the caller asks for them, and the finished model goes to the printer in a
 * single call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Model.DbEntity;
using Cashier.Service.Shift;
using Printer.Core.Interface;
using Printer.Core.Models;

namespace Cashier.Main.Business.Shift
{
    /// <summary>
    /// 交班小票打印：按班次ID读取本地保存的班次记录，组装后交给打印服务
    /// </summary>
    public class PrintShift
    {
        /// <summary>
        /// Injected printer service; it receives the finished model, including the reprint flag.
        /// </summary>
        private readonly IPrinterModulsService _printerModulsService;
        /// <summary>
        /// Created here rather than injected, so each PrintShift has its own ShiftService.
        /// </summary>
        private readonly ShiftService _shiftService = new ShiftService();

        public PrintShift(IPrinterModulsService printerModulsService)
        {
            _printerModulsService = printerModulsService;
        }

        /// <summary>
        /// 打印交班小票
        /// </summary>
        /// <param name="shiftId">班次ID</param>
        /// <param name="printGoods">打印商品明细</param>
        /// <param name="printCategory">打印分类明细</param>
        /// <param name="isReprint">补打</param>
        public void Print(long shiftId, bool printGoods, bool printCategory, bool isReprint)
        {
            // Every other lookup uses the same shiftId, so the log must exist first.
            var shiftLog = _shiftService.GetShiftLogByShiftId(shiftId);
            if (shiftLog == null)
            {
                // With no shift log nothing is printed and the caller is not told.
                return;
            }
            // A null item list is treated as empty, so the payment section still gets a total row
            // of 0 and "0.00".
            var items = _shiftService.GetShiftItemsByShiftId(shiftId) ?? new List<ShiftItem>();
            // 收款明细：业务类型0，按支付方式汇总，最后一行为合计（实收金额取最后一行）
            var payItems = items.Where(o => o.BusinessType == "0").ToList();
            // Groups keep the order in which each payment method first appears. Quantity uses the
            // default number text and amount uses two decimals, e.g. amounts 10.5 and 3 under one
            // method give "13.50".
            var payWays = payItems.GroupBy(o => o.PaymentMethodName)
                .Select(g => Tuple.Create(g.Key, g.Sum(o => o.Quantity).ToString(), g.Sum(o => o.Amount).ToString("0.00")))
                .ToList();
            // The total row is always added last, even with no payment rows, and it sums across
            // all type-0 items rather than across the grouped rows.
            payWays.Add(Tuple.Create("合计", payItems.Sum(o => o.Quantity).ToString(), payItems.Sum(o => o.Amount).ToString("0.00")));
            // 充值明细：业务类型2（会员）
            var rechargeList = items.Where(o => o.BusinessType == "2").GroupBy(o => o.PaymentMethodName)
                .Select(g => Tuple.Create(g.Key, g.Sum(o => o.Quantity).ToString(), g.Sum(o => o.Amount).ToString("0.00")))
                .ToList();

            // TotalQuantity adds returned quantity to sold quantity, and DiscTotalAmt adds the
            // product, order and payment discount amounts.
            var model = new PrintShiftModel
            {
                PosNo = shiftLog.Posno,
                UserName = shiftLog.Workername,
                StartTime = shiftLog.Starttime,
                EndTime = shiftLog.Enddealtime,
                FirstOrderTime = shiftLog.Firstdealtime,
                LastOrderTime = shiftLog.Enddealtime,
                ShiftTime = shiftLog.Shifttime,
                ShiftDate = shiftLog.Shifttime,
                ShiftRemak = shiftLog.Memo,
                Quantity = shiftLog.Quantity,
                BackQuantity = shiftLog.BackQuantity,
                TotalQuantity = shiftLog.Quantity + shiftLog.BackQuantity,
                BackAmount = shiftLog.BackAmount,
                DiscProdAmt = shiftLog.DiscProdAmt,
                DiscOrderAmt = shiftLog.DiscOrderAmt,
                DiscPayAmt = shiftLog.DiscPayAmt,
                DiscTotalAmt = shiftLog.DiscProdAmt + shiftLog.DiscOrderAmt + shiftLog.DiscPayAmt,
                // 未记录实点金额（"-"）时保持-1，不打印金额
                ActualAmount = decimal.TryParse(shiftLog.ActualAmount, out var actual) ? actual : -1,
                PayWays = payWays,
                RechageList = rechargeList,
                CashList = new List<Tuple<string, string>>
                {
                    Tuple.Create("备用金", shiftLog.Imprest.ToString("0.00")),
                    Tuple.Create("应交现金", shiftLog.ShiftAmount.ToString("0.00"))
                }
            };
            // When printGoods is false, ProductList is left at whatever the model starts with.
            // Quantity format "0.###" keeps up to three decimals, e.g. 1.5 gives "1.5", 2 gives
            // "2" and 0.1234 gives "0.123".
            if (printGoods)
            {
                model.ProductList = _shiftService.GetShiftProductItems(shiftId)
                    .Select(o => Tuple.Create(o.ProductName, o.Quantity.ToString("0.###"), o.Amount.ToString("0.00")))
                    .ToList();
            }
            // The category section follows the same rules as the product section: it is only
            // queried when requested and uses the same number formats.
            if (printCategory)
            {
                model.CategoryList = _shiftService.GetShiftProductCategoryItems(shiftId)
                    .Select(o => Tuple.Create(o.CategoryName, o.Quantity.ToString("0.###"), o.Amount.ToString("0.00")))
                    .ToList();
            }
            // isReprint is passed through unchanged, and the printer service decides what it
            // changes.
            _printerModulsService.PrintShift(model, isReprint);
        }
    }
}
