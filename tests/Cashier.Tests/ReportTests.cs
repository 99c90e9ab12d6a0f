using Cashier.Common.Helper;
using System;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Reports: a custom report period is counted in days and grouped by natural month for the sales trend.</summary>
    public class ReportTests
    {
        [Fact]
        public void APeriodCountsBothEndDaysAndGroupsByMonthAcrossTheYear()
        {
            Assert.Equal(2, DateTimeUtilsHelper.GetTotalDays("2025-03-01 23:59:00", "2025-03-02 00:01:00"));
            Assert.Equal(new[] { "2024-11", "2024-12", "2025-01", "2025-02" },
                DateTimeUtilsHelper.GetNaturalMonthsByStr("2024-11-20 00:00:00", "2025-02-03 23:59:59"));
        }

        [Fact]
        public void APeriodThatEndsBeforeItStartsIsRefused()
        {
            Assert.Throws<ArgumentException>(() => DateTimeUtilsHelper.GetTotalDays("2025-03-02 00:00:00", "2025-03-01 00:00:00"));
            Assert.Empty(DateTimeUtilsHelper.GetNaturalMonthsByStr("2025-03-02", "2025-04-01 00:00:00"));
        }
    }
}
