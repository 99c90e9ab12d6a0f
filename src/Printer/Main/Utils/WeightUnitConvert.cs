/*
 * Gives the factor that converts a weight from one unit name to another, using a table of grams
 * per unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Printer.Main.Utils
{
    /// <summary>
    /// 重量单位转换器
    /// </summary>
    public class WeightUnitConvert
    {
        /// <summary>
        /// 以g为1
        /// </summary>
        private static readonly Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
        static WeightUnitConvert()
        {
            dic.Add("公斤", 1000);
            dic.Add("斤", 500);
            dic.Add("kg", 1000);
            dic.Add("g", 1);
        }

        public static decimal GetRatio(string FromUnitName, string ToUnitName)
        {
            if (string.IsNullOrEmpty(FromUnitName) || string.IsNullOrEmpty(ToUnitName) || !dic.Keys.Contains(FromUnitName.ToLower()) || !dic.Keys.Contains(ToUnitName.ToLower()))
            {
                return 1;
            }
            // The factor is from-grams divided by to-grams; for example, kg to 斤 is 1000 / 500 =
            // 2. Names are lowercased first, so KG matches kg, and empty or unknown names give 1.
            return dic[FromUnitName.ToLower()] / dic[ToUnitName.ToLower()];
        }
    }
}
