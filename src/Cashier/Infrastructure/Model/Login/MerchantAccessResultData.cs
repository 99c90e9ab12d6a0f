/*
 * Holds the result of a merchant terminal access request: a status, an access URL, device
 * credentials, merchant and terminal identifiers, a contact phone, a rejection reason and a list
 * of receiving-account records. All members are plain auto-properties with no validation, so unset
 * strings stay null and ints stay zero.
 */
using System.Collections.Generic;

namespace Cashier.Infrastructure.Model.Login
{
    //apaas/terminal/bindSN
    public class MerchantAccessResultData
    {
        /// <summary>
        /// Nothing in this type gives meaning to particular values; it is a bare int.
        /// </summary>
        public int accessStatus { get; set; }
        
        public string accessUrl { get; set; }
        //终端名称
        public string deviceName { get; set; }
        //密钥
        public string deviceSecret { get; set; }

        public string productKey { get; set; }
        //商户号
        public string merchantNo { get; set; }
        //机器编号
        public string terminalNo { get; set; }
        //终端标识
        public string terminalToken { get; set; }
        public string merchantName { get; set; }

        /// <summary>
        /// This list stays null unless it is assigned, so callers must check it before they
        /// enumerate it.
        /// </summary>
        public List<ReceiveAccountInfoResps> receiveAccountInfoResps { get; set; }

        //客服电话
        public string phone { get; set; }

        //拒绝原因
        public string handleReason { get; set; }
        //0:不显示 1：显示
        public int showAccess { get; set; }
    }

    /// <summary>
    /// One receiving-account record: a numeric id plus string account and contact details, each
    /// null by default.
    /// </summary>
    public class ReceiveAccountInfoResps
    {
        public long id { get; set; }
        public string merchantno { get; set; }
        public string legalname { get; set; }
        public string accountphone { get; set; }
        public string cardbank { get; set; }
        public string cardnum { get; set; }
        public string salesman_name { get; set; }
        public string merchantname { get; set; }
    }
}
