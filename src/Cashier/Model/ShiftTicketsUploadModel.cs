/*
 * Defines plain data shapes for a shift record with per-payment lines, in a full form and a
 * shorter V2 form, each holding a list of line items. None of them derive from BaseModel or report
 * changes, and no property has logic, defaults or validation. The lists start null and must be
 * assigned before items are added. Property names are lower case as written, so a serializer that
 * takes keys from member names, such as System.Text.Json with default options, emits them
 * unchanged.
 */
using System.Collections.Generic;

namespace Cashier.Model
{
   public class ShiftTicketPayUploadReqsItem
    {
        public decimal amount { get; set; }
        public string businessType { get; set; }
        public string clientId { get; set; }
        public string payDirection { get; set; }
        public string payModeName { get; set; }
        public string payModeNo { get; set; }
        public decimal quantity { get; set; }
    }

    /// <summary>
    /// Store, tenant and user identifiers are long, while clientId, shiftId and the various numbers
    /// are strings. The decimal amounts imprest, totalCash, shiftAmount and actualAmount carry no
    /// rounding.
    /// </summary>
    public class ShiftTicketsUploadModel
    {
        public decimal actualAmount { get; set; }
        public string clientId { get; set; }
        public string deviceName { get; set; }
        public string endDealTime { get; set; }
        public string firstDealTime { get; set; }
        public decimal imprest { get; set; }
        public string ipAddress { get; set; }
        public string macAddress { get; set; }
        public string memo { get; set; }
        public string no { get; set; }
        public string posNo { get; set; }
        public decimal shiftAmount { get; set; }
        public string shiftId { get; set; }
        public string shiftName { get; set; }
        public string shiftNo { get; set; }
        public List<ShiftTicketPayUploadReqsItem> shiftTicketPayUploadReqs { get; set; }
        public string shiftTime { get; set; }
        public string shiftWorkNo { get; set; }
        public string startTime { get; set; }
        public string storeCode { get; set; }
        public long storeId { get; set; }
        public long tenantId { get; set; }
        public decimal totalCash { get; set; }
        public long userId { get; set; }
        public string workNo { get; set; }
    }

    //精简版本
    public class ShiftTicketsUploadModelV2
    {
        public string cid { get; set; }
        public string no { get; set; }
        public string shid { get; set; }
        public string shno { get; set; }
        public string shname { get; set; }
        public string st { get; set; }
        public string fdt { get; set; }
        public string edt { get; set; }
        public string et { get; set; }
        public string pno { get; set; }
        public string memo { get; set; }

        public string err { get; set; }
        public decimal cbi { get; set; }
        public decimal cbta { get; set; }
        public decimal cbamt { get; set; }
        public string dn { get; set; }
        public string mac { get; set; }
        public string ip { get; set; }
        /// <summary>
        /// The list holds ShiftTicketPayUploadReqsItemV2 entries rather than the full item type, so
        /// a list built for ShiftTicketsUploadModel cannot be assigned here.
        /// </summary>
        public List<ShiftTicketPayUploadReqsItemV2> list { get; set; }
    }
    public class ShiftTicketPayUploadReqsItemV2
    {
        /// <summary>
        /// A default-constructed item has both int fields at 0, both decimals at 0 and both strings
        /// null.
        /// </summary>
        public int bt { get; set; }
        public int pd { get; set; }
        public string ps { get; set; }
        public string pt { get; set; }
        public decimal cnt { get; set; }
        public decimal amt { get; set; }
    }
}
