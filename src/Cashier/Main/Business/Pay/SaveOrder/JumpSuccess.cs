/*
 * Turns a sale's order flows into a payment-success summary and passes it to IPayResult, then
 * publishes events that finish the order. ShowSuccessView merges flows into one amount per payment
 * label and adds a change line. It shows the change on the customer display, then calls ClearPlat,
 * forces a garbage collection and publishes OrderFinishEvent. ClearPlat publishes ClearPlatEvent
 * and, if a scale is connected in continuous mode, publishes the weight again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Share;
using Cashier.Core.Event;
using Cashier.Device.CustomerShow;
using Cashier.Dtos.Order;
using Cashier.Interfaces;
using Cashier.Model.Pay;
using Cashier.Model.Pay.Item;
using HardwareDevice.EleScale;
using NLog;
using Prism.Events;
using Prism.Ioc;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Model;

namespace Cashier.Main.Business.Pay.SaveOrder
{
    public class JumpSuccess
    {
        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 容器
        /// </summary>
        private IContainerProvider _provider;
        private readonly IPayResult _payResult;


        private const string changeAmtText = "找零金额";

        public JumpSuccess(IContainerProvider provider, IPayResult payResult)
        {
            _provider = provider;
            _payResult = payResult;
        }

        public void ShowSuccessView(List<SymeDorOrderFlowDto> orderFlowDtos, bool showPayDic = true,bool isOfflineOrder = false)
        {
            // The empty check runs only when showPayDic is true, but the loop below still needs a
            // non-null list.
            if (showPayDic)
            {
                if (orderFlowDtos == null || !orderFlowDtos.Any())
                    throw new Exception("支付方式列表不能为空");
            }

            decimal totalPayAmt = 0m;
            decimal changeAmount = 0m;
            Dictionary<string, decimal> payDetail = new Dictionary<string, decimal>();
            foreach (var dto in orderFlowDtos)
            {
                // Flows with PmSign "02" are summed by PaymentAmt, and all others by PaidAmt.
                var amount = string.Equals(dto.PmSign, "02", StringComparison.Ordinal) ? dto.PaymentAmt : dto.PaidAmt;
                // Cash flows all share one label, the app name plus 收银, and always add their
                // PaidAmt.
                var isCash = StringExtensions.PmsignToPaymentType(dto.PmSign) == PmSignType.Cash;
                if (!isCash && isOfflineOrder)
                {
                    // This changes PayName on the caller's own DTO, so the caller's list keeps the
                    // suffix too.
                    dto.PayName = dto.PayName + "-" + Strings.ManualConfirm;
                }
                // Worked example: two non-cash flows both named A, paid 30 and 20, become a single
                // line A of 50.
                var payKey = isCash ? OemParameters.AppName + Strings.收银 : dto.PayName;
                var lineAmt = isCash ? dto.PaidAmt : amount;
                // Flows sharing a summary key merge into one summary line.
                if (payDetail.ContainsKey(payKey))
                {
                    payDetail[payKey] += lineAmt;
                }
                else
                {
                    payDetail.Add(payKey, lineAmt);
                }

                // Change is collected only from "02" flows, whatever their label.
                if (string.Equals(dto.PmSign, "02", StringComparison.Ordinal))
                {
                    changeAmount += dto.ChangeAmt;
                }

                totalPayAmt += dto.PaidAmt;
            }

            // The change line is added after all payment lines, so it comes last. Add would throw
            // if a payment label were already 找零金额.
            if (changeAmount > 0m)
            {
                CustomerShowUtils.Instance.DisplayDataAsync(CustomerDisplayType.Change, changeAmount.ToString("f2"));
                payDetail.Add(changeAmtText, changeAmount);
                totalPayAmt += changeAmount;
            }

            var payItems = new ObservableCollection<PayResultItem>();
            // Keys are localized into titles. The change line is marked by comparing its key with
            // the constant, not by a flag on the flow.
            foreach (var kvItem in payDetail)
                payItems.Add(new PayResultItem
                {
                    Title = LocalizationHelper.GetString(kvItem.Key),
                    Amount = kvItem.Value,
                    IsChangeAmount = kvItem.Key == changeAmtText
                });

            var @object = new PayResultObject
            {
                PayResultItems = payItems,
                IsOfflineOrder = isOfflineOrder
            };
            _payResult.SetPayResult(@object);

            // ClearPlat is async void and returns at its first await. The GC call and
            // OrderFinishEvent can therefore run before the weight is published again.
            ClearPlat();
            //GC回收

            GC.Collect();

            _provider.Resolve<IEventAggregator>().GetEvent<OrderFinishEvent>().Publish();
        }

        /// <summary>
        /// async void: an exception from the event publish, which sits outside the try block, does
        /// not reach the caller.
        /// </summary>
        public async void ClearPlat()
        {
            _provider.Resolve<IEventAggregator>().GetEvent<ClearPlatEvent>()
                .Publish("结账");
            #region 手动回去称重数据
            try
            {
                // The weight is published only when the scale is connected and in
                // continuous-weight mode.
                if (ScaleManager.Instance.IsConnect && ScaleManager.Instance.IsContinuousWeight)
                {
                    await ScaleManager.Instance.PublishWeight();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "手动发布重量失败");
            }
            #endregion
        }
    }
}
