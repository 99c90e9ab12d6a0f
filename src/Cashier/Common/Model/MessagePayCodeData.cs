/*
 * Holds an order number, a pay time, a flag, two zero-initialised decimal totals and a list of
 * product name and quantity entries.
 */
using System.Collections.Generic;

namespace Cashier.Common.Model
{
    public class MessagePayCodeData
    {
        public string orderNo { get; set; }

        public bool hasDefaultProd { get; set; }

        public string payTime { get; set; }

        /// <summary>
        /// Plain public fields rather than properties, unlike the rest of the class.
        /// </summary>
        public decimal proPaidAmount = 0m;

        public decimal productTotalQuantity = 0m;

        public List<IotProductInfo> productInfoList { get; set; }
    }

    public class IotProductInfo
    {
        public string productName { get; set; }

        public decimal quantity { get; set; }
    }
}
