/*
 * Holds one recharge record for PrintBalanceManual; every field, amounts included, is text, so
 * formatting happens before it arrives.
 */
namespace Printer.Core.Models
{
    public class RechargeRecordModel
    {
        public string FlowId { get; set; }
        public string TransTime { get; set; }
        public string NickName { get; set; }
        public string Phone { get; set; }
        public string MemberCardNo { get; set; } 
        public string OrderAmt { get; set; } 
        public string ActualAmt { get; set; } 
        public string GiveBalance { get; set; } 
        public string PhysicalCardNo { get; set; }
    }
}
