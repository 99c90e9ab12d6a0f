/*
 * Sends orders to the printer module. Order data is looked up through OrderDetailsService, mapped
 * with Mapster's Adapt into the printer's models, and handed to IPrinterModulsService. The
 * isRecover flag is passed through untouched. Refund orders, share-pay pre-settlement slips and
 * orders fetched from the service print as PrintOrderDetail. Other orders go through a checkout
 * print template.
 */
using Printer.Core.Enums;
using Printer.Core.Models.PrintTemplate;
using Printer.Core.Models;
using Order.Main.Models.StoreOrder;
using Order.Main.Models.Http.Response;
using Printer.Core.Interface;
using Infrastructure.Interfaces;
using Mapster;
using Order.Core.Models.OrderEntitys;

namespace Order.Main.Service
{
    public class OrderPrintService
    {
        private readonly ILsLogger _logger;
        private readonly OrderDetailsService _orderDetailsService;
        private readonly IPrinterModulsService _printerModulsService;

        public OrderPrintService(ILsLogger logger,
            OrderDetailsService orderDetailsService,
            IPrinterModulsService printerModulsService)
        {
            _logger = logger;
            _orderDetailsService = orderDetailsService;
            _printerModulsService = printerModulsService;
        }


        /// <summary>
        /// Loads the order detail by number and prints it through PrinteOrder.
        /// </summary>
        public void PrinteOrderByOrderNo(string orderNo, bool isRecover = false)
        {
            OrderDetailResp orderDetail = _orderDetailsService.GetTaskOrderEntity(orderNo);
            PrinteOrder(orderDetail, isRecover);
        }


        public void PrinteOrder(OrderDetailResp order, bool isRecover = false)
        {
            //退货单据特殊处理
            if (order.IsRefund)
            {
                // Refund orders skip templates and print directly as a detail document.
                PrintOrderDetail _order = new PrintOrderDetail();
                _order = order.Adapt<PrintOrderDetail>();
                _printerModulsService.PrintOrder(_order, isRecover);
            }
            else
            {
                // Non-refund orders are wrapped in a template message whose only print type is
                // CheckOut.
                PrintTemplateMsg printTemplateMsg = new PrintTemplateMsg();
                printTemplateMsg.PrintType = new List<TemplatePrintType> { TemplatePrintType.CheckOut };
                printTemplateMsg.OrderTemplate = order.Adapt<OrderTemplate>();
                _printerModulsService.ExecutePrintMsg(printTemplateMsg, isRecover);
            }
        }

        public void PrintePreOrder(OrderDetailModel order, bool isRecover = false, string orderNo = null,
            bool isQueryOrder = false)
        {
            try
            {
                // With isQueryOrder set, the passed order is ignored and reloaded by orderNo. An
                // empty orderNo logs a message and prints nothing.
                if (isQueryOrder)
                {
                    if (string.IsNullOrEmpty(orderNo))
                    {
                        _logger.Info("订单编号为空，打印分享付预结单失败");
                        return;
                    }
                    order = _orderDetailsService.GetStoreOrderDetail(orderNo);
                }

                PrintOrderDetail _order = new PrintOrderDetail();
                _order = order.Adapt<PrintOrderDetail>();
                // The share-pay code URL comes from the order's extension record when one exists,
                // so the slip can carry it.
                SymeDorOrderExt? orderExt = _orderDetailsService.GetOrderExtInfo(order.OrderNo);
                if (orderExt != null)
                    _order.SharePayCodeUrl = orderExt.SharePayCodeUrl;
                _printerModulsService.PrintePreOrder(_order, isRecover);
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so a print error never reaches the caller.
                _logger.Error($"打印分享付预结单错误，错误原因{e}",null);
            }
        }


        public async Task PrintOrderInfoByServiceData(string orderNo)
        {
            var result = await _orderDetailsService.GetOrderDetail(orderNo);
            // Prints only when the remote detail call reports Success. A null result or a failure
            // prints nothing and logs nothing.
            if (result is {Success: true})
            {
                var _order = result.ActualData.Adapt<PrintOrderDetail>();
                _printerModulsService.PrintOrder(_order, false);
            }
        }
    }
}
