/*
 * Defines the Prism event for refreshing school-card payment orders and its argument object. The
 * argument bundles the local order, its POS payment flow, the payment type, and a callback taking
 * a string and a string-to-string dictionary that subscribers can invoke.
 */
using Cashier.Common.Model;
using Order.Core.Enums;
using Order.Core.Models.OrderEntitys;
using Prism.Events;
using System;
using System.Collections.Generic;

namespace Order.Core.Event
{
    public class RefreshSchoolPayOrderArgs
    {
        public SymeDorOrder OrderToRefresh { get; set; }
        public SymeDorOrderFlow PosOrderFlow { get; set; }
        public Action<string, Dictionary<string, string>> RefreshCallback { get; set; }
        public PaymentType paymentType { get; set; }
    }
    /// <summary>
    /// 刷新校园卡订单信息
    /// </summary>
    public class RefreshSchoolPayOrderEvent : PubSubEvent<RefreshSchoolPayOrderArgs>
    {
    }
}
