/*
 * Wraps one page of the after-sale list reply and converts Data into AfterSaleListData lazily; the
 * item fields are lowercase so they line up with the payload keys directly.
 */
using Cashier.Common.Http;
using System.Collections.Generic;

namespace Order.Core.Models.TakeOrder.Response
{
    public class AfterSaleListResp : ApiResponse
    {
        private AfterSaleListData _actualData;

        public new AfterSaleListData ActualData
        {
            get
            {
                // Conversion runs only while nothing is cached. If Data is null, the getter
                // returns null and tries again on the next read, and a value set through the
                // setter is not replaced.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<AfterSaleListData>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    public class SlideListItem
    {
        /// <summary>
        /// Status-like fields are mixed: afterSalesStatus, orderStatus and foodType are strings,
        /// while refundStatus, refundType and orderChannel are ints, so comparisons must use the
        /// matching type.
        /// </summary>
        public string afterSalesStatus { get; set; }
        public string estimateArrivalTime { get; set; }
        public string foodType { get; set; }
        public long id { get; set; }
        public string orderNo { get; set; }
        public string orderStatus { get; set; }
        public string pictures { get; set; }
        public decimal refundAmt { get; set; }
        public string refundProductDesc { get; set; }
        public int refundStatus { get; set; }
        public int refundType { get; set; }
        public string storeProcessingDescription { get; set; }
        public string storeProcessingTime { get; set; }
        public int storeProcessingUserId { get; set; }
        public string storeProcessingUserName { get; set; }
        public string takeNo { get; set; }
        public string userApplyDescription { get; set; }
        public string userApplyTime { get; set; }
        public int reservationType { get; set; }
        public int orderChannel { get; set; }
        /// <summary>
        /// 申请角色（1-用户，2-员工）
        /// </summary>
        public int applyRole { get; set; }
    }

    public class AfterSaleListData
    {
        public int isLastPage { get; set; }
        public List<SlideListItem> slideList { get; set; }
    }
}
