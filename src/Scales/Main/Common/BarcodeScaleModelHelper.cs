using HardwareDevice.Enums;
using Scales.Main.Model;
using System.ComponentModel;
using System.Reflection;

namespace Scales.Main.Common
{
    public  static class BarcodeScaleModelHelper
    {
        /// <summary>
        /// Returns every model except None, in enum value order. The Description attribute gives
        /// the display name; without it the member name is used.
        /// </summary>
        public static List<ScaleBrandListItem> GetSupportedModels()
        {
            var list = new List<ScaleBrandListItem>(); 
            var values = Enum.GetValues(typeof(BarCodeScaleModel));
           
            foreach (BarCodeScaleModel item in values)
            {
                if (item == BarCodeScaleModel.None)
                {
                    continue; 
                }
               
                var name = typeof(BarCodeScaleModel).GetField(item.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? item.ToString();
                list.Add(new ScaleBrandListItem { BrandId = (int)item, BrandName = name });
            }
            return list;
        }

        public static List<ScaleBrandListItem> GetNowSupportedModels()
        {
            // Keeps only models whose numeric value is 40 or less.
            return GetSupportedModels().Where(p => p.BrandId <= 40).ToList();
        }


    }
}
