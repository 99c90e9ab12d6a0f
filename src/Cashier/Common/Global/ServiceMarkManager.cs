/*
 * Counts enabled function codes that are expired, expiring soon or used up, for badges on the
 * service-mark button. It reads GlobalData.FunctionCodeInfoList directly and returns the counts as
 * a tuple.
 */
using Cashier.Common.Enums;
using Cashier.Common.Helper;

namespace Cashier.Common.Global;

/// <summary>
/// 服务标签：统计本机功能码的到期与剩余次数，供服务标签按钮显示角标
/// </summary>
public static class ServiceMarkManager
{
    /// <summary>
    /// 统计 GlobalData.FunctionCodeInfoList 中的功能码：
    /// 按时长计费的看到期时间（已过期 / 7天内到期），按次计费（chargingMode 1）的看剩余次数是否用完；余量不足恒为 0。
    /// </summary>
    /// <returns>(已过期, 即将过期, 已用完, 余量不足) 的个数</returns>
    public static (int exipre, int exipreSoon, int depleted, int low) GetFunctionCodeExipre()
    {
        int exipre = 0, exipreSoon = 0, depleted = 0;
        // A null list counts as empty, which gives all zeros.
        foreach (var info in GlobalData.FunctionCodeInfoList ?? new())
        {
            if (info.chargingMode == 1)
            {
                // A per-use code counts as used up only when its residual parses and is zero or
                // below; unparsable or empty text is not counted.
                if (decimal.TryParse(info.funcResidualUsage, out var residual) && residual <= 0)
                {
                    depleted++;
                }
            }
            else
            {
                var status = DateTimeUtilsHelper.GetActivationStatus(info.expirationTime);
                if (status == ActivationStatus.Expired)
                {
                    exipre++;
                }
                else if (status == ActivationStatus.ExpiringSoon7Day || status == ActivationStatus.TrialPeriodOneDay)
                {
                    exipreSoon++;
                }
            }
        }

        return (exipre, exipreSoon, depleted, 0);
    }
}
