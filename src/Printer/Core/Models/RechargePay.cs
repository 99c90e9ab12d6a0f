/*
 * Carries the result of a member recharge payment for PrintRechargePay: decimal amounts and
 * balances, int scores, and identifiers and times as strings.
 */
namespace Printer.Core.Models
{
    public class RechargePay
    {
        public decimal ActualAmt { get; set; }

        public decimal Balance { get; set; }

        public decimal GiveAmt { get; set; }

        public int GiveScore { get; set; }
        public string MemberCardNo { get; set; }

        public string NickName { get; set; }

        /// <summary>
        /// Nothing here ties Balance to OldBalance plus ActualAmt and GiveAmt; the caller supplies
        /// each value.
        /// </summary>
        public decimal OldBalance {  get; set; }

        public string OutTradeNo { get; set; }

        public string PayResultCode { get; set; }
        public string Phone { get; set; }
        public string PmSign { get; set; }
        public string PmSignName { get; set; }

        public int RemainScore { get; set; }

        public string ReturnMsg { get; set; }

        public decimal TotalFee { get; set; }

        public string TradeNo { get; set; }

        public string TradeTime { get; set; }

    }
}
