/*
 * Converts between yuan amounts and integer fen, where one yuan is 100 fen. Yuan strings are
 * multiplied by 100 and rounded away from zero, so "0.005" becomes 1 fen.
 */
namespace Shared.Util.Helper
{
    public class MoneyConvertHelper
    {
        /// <summary>
        /// 分位数
        /// </summary>
        private const int DecimalPlaces = 2;

        /// <summary>
        /// 元转分
        /// </summary>
        /// <param name="yuan"></param>
        /// <returns></returns>
        public static int YuanToFen(string yuan)
        {
            //1元是等于10角，100分的，1角是等于10分的。
            //比如说：把1.5元转换为分，1.5*100
            return (int)decimal.Round(decimal.Parse(yuan) * 100, 0, MidpointRounding.AwayFromZero);

        }


        /// <summary>
        /// 分转元
        /// </summary>
        public static decimal FenToYuan(int fen)
        {
            //比如说：把150分转换为元，150/100
            return decimal.Round(fen / 100M, DecimalPlaces);

        }

        /// <summary>
        /// 分转元
        /// </summary>
        public static decimal FenToYuan(string fen,int decimalPlaces)
        {
            // Any parse failure, such as null, "12.5" or text, yields zero rounded to the given
            // places. "155" with 1 place gives 1.55, which decimal.Round's default to-even mode
            // turns into 1.6.
            try
            {
                return decimal.Round(int.Parse(fen) / 100M, decimalPlaces);
            }
            catch { }
            return decimal.Round(0, decimalPlaces);

        }
    }
}
