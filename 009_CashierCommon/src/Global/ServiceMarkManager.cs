using System;
using System.Linq;
using Cashier.Common.Enums;
using Cashier.Common.Helper;

namespace Cashier.Common.Global;

/// <summary>
/// 服务标签：统计本机功能码的到期与剩余次数，供服务标签按钮显示角标
/// </summary>
public static class ServiceMarkManager
{
    /// <summary>
    /// 按次计费的功能码剩余次数不超过此值时算作"余量不足"
    /// </summary>
    private const int LowResidualUsage = 10;

    /// <summary>
    /// 统计 GlobalData.FunctionCodeInfoList 中本机可用的功能码：
    /// 按时长计费的看到期时间（已过期 / 7天内到期），按次计费（chargingMode 1）的看剩余次数（已用完 / 不足）。
    /// posNo 为空的功能码对所有收银机有效，否则按逗号拆开后匹配当前机号。
    /// </summary>
    /// <returns>(已过期, 即将过期, 已用完, 余量不足) 的个数</returns>
    public static (int exipre, int exipreSoon, int depleted, int low) GetFunctionCodeExipre()
    {
        int exipre = 0, exipreSoon = 0, depleted = 0, low = 0;
        var list = GlobalData.FunctionCodeInfoList;
        if (list == null)
        {
            return (exipre, exipreSoon, depleted, low);
        }

        var posNo = Global.UserInfo?.user_info?.posNo;
        foreach (var info in list.Where(x => x != null))
        {
            if (!string.IsNullOrEmpty(info.posNo) && !string.IsNullOrEmpty(posNo)
                && !info.posNo.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Contains(posNo))
            {
                continue;
            }

            if (info.chargingMode == 1)
            {
                if (!decimal.TryParse(info.funcResidualUsage, out var residual))
                {
                    continue;
                }
                if (residual <= 0)
                {
                    depleted++;
                }
                else if (residual <= LowResidualUsage)
                {
                    low++;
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

        return (exipre, exipreSoon, depleted, low);
    }
}
