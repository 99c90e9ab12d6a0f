namespace Order.Main.sound
{
    public class MoneyConvertHelper
    {
        private const int DecimalPlaces = 2;

        /// <summary>
        /// 元 -> 分
        /// </summary>
        public static int YuanToFen(string yuan)
        {
            // Rounds to whole fen, halves away from zero, e.g. "12.345" gives 1234.5, then 1235.
            // Invalid text throws.
            return (int)decimal.Round(decimal.Parse(yuan) * 100, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 分 -> 元
        /// </summary>
        public static decimal FenToYuan(int fen)
        {
            // e.g. 1234 gives 12.34.
            return decimal.Round((decimal)fen / 100, DecimalPlaces);
        }

        /// <summary>
        /// 分 -> 元
        /// </summary>
        public static decimal FenToYuan(string fen, int decimalPlaces)
        {
            try
            {
                // e.g. ("1234", 1) gives 12.3. Invalid or out-of-range text returns 0 rather than
                // throwing.
                return decimal.Round((decimal)int.Parse(fen) / 100, decimalPlaces);
            }
            catch
            {

            }

            return decimal.Round(0, decimalPlaces);
        }
    }
}
