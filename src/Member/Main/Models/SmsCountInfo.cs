/*
 * Plain result of an SMS count query, filled in by MemberService.GetQuerySmsCount.
 */
using System.Windows.Media;

namespace Member.Main.Models
{
    public class SmsCountInfo
    {
        public int SmsCount { get; set; }

        public Brush SmsNumForeground { get; set; }

        public string ProductSpuCode { get; set; }

        public int BuyFlag { get; set; }
    }
}
