/*
 * Bridges buffered take-order messages to ITakeOrderIotService. Each public handler logs the order
 * number, then passes the message's Model and the expired flag to the matching service call. The
 * class also holds time-window constants and private helpers. The helpers check timestamp text
 * against those windows and map a numeric messageType to ThirdOrderEventType.
 */
using Cashier.Main.Business.MqttEvent.Handler.TakeOrder.Model;
using Infrastructure.Enums;
using Order.Core.Attr;
using Order.Core.Interfaces;
using Prism.Events;
using System;
using System.Threading.Tasks;

namespace Cashier.Main.Business.MqttEvent.Handler.TakeOrder
{
    public class IotTakeOrderService
    {
        public const string ACTION_ThirdOrderEvent = "ACTION_ThirdOrderEvent";

        //售后时间限制30分钟
        public const int AFTER_SALES_VALID_MINUTES = 30;

        // 订单时间限制15分钟
        public const int NORMAL_ORDER_VALID_MINUTES = 15;

        // 订单时间限制3小时
        public const int ORDER_TIME_VALID_HOURS = 3;

        private IEventAggregator _eventAggregator;
        private ITakeOrderIotService _takeOrderIotService;
        public IotTakeOrderService(IEventAggregator eventAggregator, ITakeOrderIotService takeOrderIotService)
        {
            _takeOrderIotService = takeOrderIotService;
            _eventAggregator = eventAggregator;

        }

        /// <summary>
        /// isMessageExpired comes from TakeOrderMessageProcessor's three-day check and is forwarded
        /// unchanged, here to OrderComing and in the next two handlers to OrderComingUpdate and
        /// OrderComingRefund.
        /// </summary>
        public async Task HandleUpdateData100(UpdateData100 message, bool isMessageExpired)
        {
            _logger.Info($"IOT -> 接单开始处理100消息-------" + message.OrderNo);
            await _takeOrderIotService.OrderComing(message.Model, isMessageExpired);
        }

        public async Task HandleUpdateDataStatusChange(UpdateDataStatusChange message, bool isMessageExpired)
        {
            _logger.Info($"IOT -> 接单开始处理{message.MessageType}消息-------{message.OrderNo}");
            await _takeOrderIotService.OrderComingUpdate(message.Model, isMessageExpired);

        }

        public async Task HandleUpdateDataStatusRefund(UpdateDataRefund message, bool isMessageExpired)
        {
            _logger.Info($"IOT -> 开始处理{message.MessageType}消息-------{message.OrderNo}");
            await _takeOrderIotService.OrderComingRefund(message.Model, isMessageExpired);
        }

        /// <summary>
        /// Accepts only text in the exact 'yyyy-MM-dd HH:mm:ss' form and compares it directly with
        /// DateTime.Now. The time is valid if no more than ORDER_TIME_VALID_HOURS (3) have passed:
        /// an order at 10:00 checked at 12:59 gives true, and at 13:01 gives false. Future times
        /// give a negative difference and count as valid, while unparseable text gives false.
        /// </summary>
        private bool IsOrderTimeValid(string orderTimeStr)
        {
            try
            {
                if (DateTime.TryParseExact(orderTimeStr, "yyyy-MM-dd HH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out DateTime orderTime))
                {
                    return (DateTime.Now - orderTime) <= TimeSpan.FromHours(ORDER_TIME_VALID_HOURS);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "订单时间格式解析失败: " + orderTimeStr);
            }
            return false;
        }


        /// <summary>
        /// Unlike IsOrderTimeValid, empty text counts as valid. Otherwise the same exact format
        /// must parse and the time may be at most 24 hours old; a malformed string gives false.
        /// </summary>
        private bool IsIotTimeValid(string iotTime)
        {
            if (string.IsNullOrEmpty(iotTime))
                return true; // 时间为空时默认有效

            try
            {
                if (DateTime.TryParseExact(iotTime, "yyyy-MM-dd HH:mm:ss",
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None,
                        out DateTime parsedTime))
                {
                    // 有效期内：时间差 <= 24小时
                    TimeSpan timeDiff = DateTime.Now - parsedTime;
                    TimeSpan latestTime = TimeSpan.FromHours(24);
                    return timeDiff <= latestTime;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "时间格式解析失败: " + iotTime);
            }

            return false;
        }
        /// <summary>
        /// Returns null when messageType is not an integer or when ToThirdOrderEventType yields no
        /// value; otherwise it returns that value.
        /// </summary>
        private ThirdOrderEventType? ConvertToThirdOrderEventType(string messageType)
        {
            if (int.TryParse(messageType, out int messageTypeInt))
            {
                var eventType = messageTypeInt.ToThirdOrderEventType();
                return eventType.HasValue ? (ThirdOrderEventType?)eventType.Value : null;
            }
            return null;
        }

        /// <summary>
        /// One static NLog logger serves every instance for both handler traces and parse errors.
        /// </summary>
        private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
