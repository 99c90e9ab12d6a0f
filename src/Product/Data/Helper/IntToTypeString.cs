/*
 * Maps numeric type codes held as strings to Chinese type labels.
 */
namespace Product.Data.Helper
{
    public static class IntToTypeString
    {
        /// <summary>
        /// Maps only codes 1, 3, 5 and 7. The match is exact, so "01", " 1" and every other code
        /// give null.
        /// </summary>
        public static string GetTypeByString(string number)
        {
            switch (number)
            {
                case "1":
                    return "采购";
                case "3":
                    return "调拨";
                case "5":
                    return "销售";
                case "7":
                    return "盘点";
                default:
                    return null;
            }


        }

        /// <summary>
        /// Adds codes 2, 4, 6 and 9 to the four codes that GetTypeByString handles. Code 8 and
        /// anything else give null.
        /// </summary>
        public static string GetAllTypeByString(string number)
        {
            switch (number)
            {
                case "1":
                    return "采购";
                case "2":
                    return "采购退货";
                case "3":
                    return "调拨";
                case "4":
                    return "调拨退货";
                case "5":
                    return "销售";
                case "6":
                    return "销售退货";
                case "7":
                    return "盘点";
                case "9":
                    return "手动出入库";

                default:
                    return null;
            }


        }
    }
}
