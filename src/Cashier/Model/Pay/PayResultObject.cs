/*
 * Holds a payment result for display: titles, a message, an amount and result items. Result and
 * IsPrimary start as true, so a new instance reads as successful until a caller sets them
 * otherwise.
 */
using Cashier.Model.Pay.Item;
using System.Collections.ObjectModel;

namespace Cashier.Model.Pay
{
    public class PayResultObject
    {
        public string MainTitle { get; set; }

        public string ResultMessage { get; set; }

        public decimal TitleAmount { get; set; }

        public ObservableCollection<PayResultItem> PayResultItems { get; set; }

        public bool Result { get; set; } = true;

        public bool IsPrimary { get; set; } = true;

        /// <summary>
        /// 离线订单
        /// </summary>
        public bool IsOfflineOrder { get; set; }
    }
}
