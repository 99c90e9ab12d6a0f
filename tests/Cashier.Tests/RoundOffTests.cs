/*
 * Checks how the wipe helpers split an amount due, and when the round-off validator accepts or
 * refuses a wipe.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Main.Business.Validate;
using System;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Payment: wiping the jiao or the fen off the amount due.</summary>
    public class RoundOffTests
    {
        [Fact]
        public void WipingTheJiaoKeepsYuanAndWipingTheFenKeepsJiao()
        {
            // Each tuple holds the amount kept, then the part wiped: 12.34 keeps 12 at jiao and
            // 12.3 at fen.
            Assert.Equal(Tuple.Create(12m, 0.34m), MaLing.MaLingJiao(12.34m));
            Assert.Equal(Tuple.Create(12.3m, 0.04m), MaLing.MaLingFen(12.34m));
        }

        [Fact]
        public void AnAmountAboveZeroIsWipedByAKnownTypeOnly()
        {
            var validator = new RoundOffValidator();
            Assert.True(validator.RoundValidate(RoundType.RoundJiao, 12.34m).Item1);
            // Item1 is the pass flag, and a zero amount has nothing to wipe; RoundType.None throws
            // instead of returning false.
            Assert.False(validator.RoundValidate(RoundType.RoundJiao, 0m).Item1);
            Assert.Throws<ArgumentException>(() => validator.RoundValidate(RoundType.None, 12.34m));
        }
    }
}
