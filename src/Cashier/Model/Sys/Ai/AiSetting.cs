/*
 * Holds the currently selected AI recognition vendor as a plain object without change
 * notification.
 */
using Cashier.Model.Enums;
using Prism.Mvvm;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cashier.Model.Sys.Ai
{

    public class AiSetting 
    { 
        /// <summary>
        /// 当前识别供应商
        /// </summary>

        public AiVendor Vendor { get; set; }
    }
}
