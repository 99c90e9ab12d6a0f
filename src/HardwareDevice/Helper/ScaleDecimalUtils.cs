/*
 * Rounds weights to a fixed number of decimals with halves away from zero, and converts yuan
 * amounts to fen text.
 */
namespace HardwareDevice.Helper;

/// <summary>
/// 重量的四舍五入
/// </summary>
public static class ScaleDecimalUtils
{
    /// <summary>
    /// 重量四舍五入-官家的四舍五入算法远程MidpointRounding.AwayFromZero
    /// x.5或者-x.5四舍五入
    /// </summary>
    /// <param name="num"></param>
    /// <param name="scale"></param>
    /// <returns></returns>
    public static decimal ToRound(this decimal num, int scale)
    {
        string str = string.Empty;
        decimal returnNum;
        //秤端头不支持小数点
        if (scale == 0)
        {
            // With scale 0 the value is not rounded to an integer: up to three decimals are kept,
            // e.g. 1.23456 becomes 1.235.
            str = num.ToString("0.###");
        }
        else
        {
            // Halves round away from zero, e.g. 2.345 at scale 2 gives "2.35": the point is at
            // index 1, so the cut keeps 4 characters.
            str = Math.Round(num, scale, MidpointRounding.AwayFromZero).ToString();
            int index = str.IndexOf(".");
            // When the rounded text has no point or too few decimals, e.g. 2.5 at scale 2, the
            // original number is formatted with that many decimals instead, giving "2.50".
            if (index == -1 || str.Length < index + scale + 1)
            {
                str = string.Format("{0:F" + scale.ToString() + "}", num);
            }
            else
            {
                int cutLength = index;
                if (scale != 0)
                {
                    cutLength = index + scale + 1;
                }
                str = str.Substring(0, cutLength);
            }
        }
        // If the text does not parse, the result is 0.
        decimal.TryParse(str, out returnNum);
        return returnNum;
    }

    public static string Yuan2Fen(decimal amount)
    {
        // Convert.ToInt64 rounds half to even, e.g. 1.005 yuan is 100.5 fen, which becomes "100".
        return Convert.ToInt64(amount * 100).ToString();
    }
}
