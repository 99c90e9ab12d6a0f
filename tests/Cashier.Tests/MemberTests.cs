/*
 * Maps a terminal member query to a member detail and checks its point value and phone mask.
 */
using Member.Share.Helper;
using Member.Share.Models.Dto;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Members: the member found at the till becomes the member detail with its masked phone and point value.</summary>
    public class MemberTests
    {
        [Fact]
        public void PointsAreWorthTheirRatioAndThePhoneIsMasked()
        {
            // The ratio is AmtValue / UseThreshold = 1 / 100 = 0.01, so 250 points × 0.01 = 2.50.
            // The phone keeps its first three and last four digits.
            var member = CommonMemberHelper.MapToMemberDetail(new RespTerminalQueryMember { Phone = "13812345678", MemberNo = "M001", Score = 250, UseThreshold = 100, AmtValue = 1m });

            Assert.Equal(0.01m, member.PointRatio);
            Assert.Equal(2.50m, member.PointAmt);
            Assert.Equal("138****5678", member.MaskedUniqueNo);
        }

        [Fact]
        public void NoPointRuleGivesPointsNoValue()
        {
            // A zero threshold gives ratio 0 instead of dividing by zero.
            var member = CommonMemberHelper.MapToMemberDetail(new RespTerminalQueryMember { MemberNo = "M001", Score = 250, UseThreshold = 0, AmtValue = 1m });

            Assert.Equal(0m, member.PointRatio);
            Assert.Equal(0m, member.PointAmt);
        }
    }
}
