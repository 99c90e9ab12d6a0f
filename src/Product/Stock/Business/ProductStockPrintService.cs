/*
 * Loads a stock-in receipt by id and prints it. PrintSingBillPageInitializeData starts the load
 * and keeps its task. PrintWindowSingStock awaits that same task, so a print requested during
 * loading waits for the load to finish, and a print requested before initialization does nothing.
 * The loaded detail is mapped to StockPrint with Mapster, marked as stock-in, given a type name
 * built from BusinessType, and has its purchase prices hidden unless the permission allows price
 * inquiry.
 */
using System;
using System.Threading.Tasks;
using Cashier.Common.Global;
using Mapster;
using NLog;
using Printer.Core.Interface;
using Printer.Core.Models;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Model.Request;

namespace Product.Stock.Business
{
    /// <summary>
    /// 单商品入库单打印：按单据Id加载入库单，打印时等待加载完成
    /// </summary>
    public class ProductStockPrintService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IProductStockService _productStockService;
        private readonly IPrinterModulsService _printerModulsService;
        private Task<StockPrint> _billPage;

        public ProductStockPrintService(IProductStockService productStockService, IPrinterModulsService printerModulsService)
        {
            _productStockService = productStockService;
            _printerModulsService = printerModulsService;
        }

        /// <summary>
        /// 加载入库单打印数据
        /// </summary>
        public void PrintSingBillPageInitializeData(string id)
        {
            // The load is not awaited here; the running task is kept so that printing reuses it. A
            // new id replaces the earlier task.
            _billPage = LoadBillPage(id);
        }

        /// <summary>
        /// 打印入库单；未加载入库单或加载失败时不打印
        /// </summary>
        public async void PrintWindowSingStock()
        {
            // Because the method is async void, callers cannot observe failures, so a faulted load
            // or a print error is caught and logged here.
            try
            {
                var bill = _billPage == null ? null : await _billPage;
                if (bill != null)
                {
                    _printerModulsService.PrintInOrOutStock(bill, false);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"打印入库单异常,{ex}");
            }
        }

        private async Task<StockPrint> LoadBillPage(string id)
        {
            var result = await _productStockService.GetInventoryReceiptDetail(new InvDetailReq { id = id, pageSize = 500 });
            if (result == null || !result.Success)
            {
                return null;
            }

            var stockPrint = result.Adapt<StockPrint>();
            stockPrint.IsInStock = true;
            stockPrint.TypeName = IntToTypeString.GetTypeByString(result.BusinessType);
            // Prices are shown only when PurchasePriceInquiry is exactly "1"; any other value,
            // null included, hides them.
            stockPrint.HidPurchasePrice = Global.CurBusinessPermission.PurchasePriceInquiry != "1";
            return stockPrint;
        }
    }
}
