/*
 * Maps order data to UI resources: it turns a channel code into an image path, and an estimated
 * arrival time into styled message parts. The time label reuses
 * DateTimeUtil.FormatTodayOrOtherDay.
 */
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Infrastructure;
using Order.Main.Business;
using System.Collections.Generic;

namespace Order.Main.Business
{
    public class OrderFieldHandle
    {
        /// <summary>
        /// Pack URI into the Cashier assembly's TakeOrder images; {0} is replaced with the image
        /// file name without its extension.
        /// </summary>
        private static string orderIconFormat = "/Cashier;component/Resource/Images/TakeOrder/{0}.png";
        public static string? GetOrderIcon(int? channel)
        {
            if (channel != null)
            {
                // Channel 2, and any code not listed here, gives null in the same way as a null
                // channel.
                switch (channel)
                {
                    case 0:
                        return string.Format(orderIconFormat, "selfmall");
                    case 1:
                        return string.Format(orderIconFormat, "美团@2x");
                    case 3:
                        return string.Format(orderIconFormat, "饿了么@2x");
                    case 4:
                        return string.Format(orderIconFormat, "京东@2x");
                    case 5:
                        return string.Format(orderIconFormat, "扫呗@2x");
                    case 6:
                        return string.Format(orderIconFormat, "淘宝@2x");
                }
            }
            return null;
        }

        public static List<CyMessagePart> GetTakeoutTimeInfoDesc(int reservationType, string estimateArrivalTime, bool isSelfPick)
        {
            // Without an estimated time the caller gets an empty list rather than null.
            if (string.IsNullOrEmpty(estimateArrivalTime))
            {
                return new List<CyMessagePart>();
            }

            var formattedTime = DateTimeUtil.FormatTodayOrOtherDay(estimateArrivalTime);
            var suffix = isSelfPick ? " 前自提" : " 前送达";

            // A time today gives "14:30" plus " 前送达". An input that can't be parsed is passed
            // through unchanged by the formatter.
            return BuildMessageContent(formattedTime, suffix);
        }

        public static List<CyMessagePart> BuildMessageContent(string formattedTime, string suffix)
        {
            // The parts appear in order: the time in bold Color333, then the suffix in the lighter
            // Color666.
            return new List<CyMessagePart>
    {
        new CyMessagePart
        {
            Text = formattedTime,
            IsBold = true,
            Color = CustomBrushes.Color333
        },
        new CyMessagePart
        {
            Text = suffix,
            Color = CustomBrushes.Color666
        }
    };
        }

    }
}
