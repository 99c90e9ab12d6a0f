/*
 * Dispatches generic MQTT notify messages by their string messageType. The five handled types are
 * stock changes, shelf-life changes, payment-code receipts, remote log-upload requests and
 * service-market changes. Each handler turns messageData into text with ToString and deserializes
 * it with Newtonsoft.Json into one of the payload classes. It returns quietly when the data is
 * missing, blank or does not parse. Stock and shelf-life changes publish a payload-less refresh
 * event through the Prism event aggregator, and only when the payload's store matches the
 * logged-in store. The other results become aggregator events, audio, receipt printing or a log
 * upload.
 */
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Dtos.Norify;
using Cashier.Infrastructure.Mqtt;
using Cashier.Main.Mask;
using Cashier.Model.Sys.MqttPayload;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Order.Core.Interfaces;
using Prism.Events;
using Prism.Ioc;
using Product.Core.Interfaces;
using Shared.Services.Service.Speech;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cashier.Main.Business.MqttEvent.Handler
{
    /// <summary>
    /// Payload shared by messageType 1 and 2. The handlers only check that productIncrInfo has
    /// entries and compare storeId; neither handler reads tenantId.
    /// </summary>
    public class MessageData
    {
        /// <summary>
        /// 商品库存增量信息
        /// </summary>
        public List<IotNotifyProductIncrInfoDto> productIncrInfo { set; get; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public long storeId { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public long tenantId { get; set; }
    }

    public class MessageData108
    {
        public string orderNo { get; set; }
        public string refundOrderNo { get; set; }
    }

    public class MessageData100
    {
        public string orderNo { get; set; }
        public int orderStatus { get; set; }
    }

    public class MessageStockData
    {
        public List<long> productSpecId { set; get; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public long storeId { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public long tenantId { get; set; }
    }

    /// <summary>
    /// Date range of a remote log request. Both values are strings parsed with DateTime.TryParse,
    /// and only beginDate decides how many days of logs are uploaded.
    /// </summary>
    public class MessageLogDownTime
    {
        /// <summary>
        /// 最早记录时间
        /// </summary>
        public string beginDate { get; set; }
        /// <summary>
        /// 最近记录时间
        /// </summary>
        public string endDate { get; set; }
    }

    public class MessageNotifyHandler : AbstractMqttMessageHandler<MqttDownDataNotifyModel>
    {
        private readonly IProductStockService _productStockService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILsLogger _logger;
        private readonly UploadLog _uploadLog;
        private readonly NavManager _navManager;
        /// <summary>
        /// Used to resolve IAppOrderService at print time rather than taking it through the
        /// constructor.
        /// </summary>
        private readonly IContainerProvider _containerProvider;

        public MessageNotifyHandler(IProductStockService productStockService, IEventAggregator eventAggregator,
            ILsLogger logger, UploadLog uploadLog,NavManager navManager,IContainerProvider containerProvider)
        {
            _productStockService = productStockService;
            _eventAggregator = eventAggregator;
            _logger = logger;
            _uploadLog = uploadLog;
            _navManager = navManager;
            _containerProvider = containerProvider;
        }

        /// <summary>
        /// Each messageType is tested separately, so at most one branch runs for the five known
        /// codes, and any other code is ignored. Types 1 and 2 are handed to
        /// UIThreadHelper.BeginInvoke instead of running inline; the other types run on the calling
        /// thread.
        /// </summary>
        public override void HandleBusiness(MqttDownDataNotifyModel messageObject)
        {
            if (messageObject == null)
            {
                return;
            }

            // 库存-待补货更新
            if (messageObject.messageType == "1")
            {
                Common.Util.UIThreadHelper.BeginInvoke(() =>
                {
                    HandleInventoryEvent(messageObject);
                });
            }

            //保质期
            if (messageObject.messageType == "2")
            {
                Common.Util.UIThreadHelper.BeginInvoke(() =>
                {
                    HandleExpiraActiveEvent(messageObject);
                });
            }

            //买单
            if (messageObject.messageType == "3")
            {
                HandlePayCodeInfoEvent(messageObject);
            }

            //查询日志
            if (messageObject.messageType == "5")
            {
                HandleDownloadLog(messageObject);
            }
            //服务市场变更消息(目前只有市场停用或启用消息)
            if (messageObject.messageType == "8")
            {
                HandleServiceMarkNotifyEvent(messageObject);
            }
        }

        /// <summary>
        /// 库存变更事件
        /// </summary>
        /// <param name="messageObject"></param>
        private void HandleInventoryEvent(MqttDownDataNotifyModel messageObject)
        {
            if (messageObject.messageData == null)
            {
                return;
            }

            var messageData = messageObject.messageData.ToString();

            if (string.IsNullOrWhiteSpace(messageData))
            {
                return;
            }

            // A JSON error is only written to the console and leaves data null, so the check below
            // ends handling.
            MessageData data = null;
            try
            {
                data = JsonConvert.DeserializeObject<MessageData>(messageData);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            if (data == null)
            {
                return;
            }

            // Only a message listing product increments goes on to the store check.
            if (data.productIncrInfo.IsNullOrEmpty())
            {
                return;
            }

            _logger.Info("收到mq消息推送，准备更新待补货预警信息");
            // A message for another store is logged and then dropped. A match publishes
            // UpdateWarnCountEvent with no data, so it only signals that the warning counts
            // changed.
            if (data.storeId == Global.UserInfo.user_info.storeId)
            {
                //门店匹配
                _logger.Info("mq推送终端号或门店号与当前设备一致，重新同步待补货预警信息");
                _eventAggregator.GetEvent<UpdateWarnCountEvent>()
                    .Publish();
            }
        }

        /// <summary>
        /// 保质期变更事件
        /// </summary>
        /// <param name="messageObject"></param>
        private void HandleExpiraActiveEvent(MqttDownDataNotifyModel messageObject)
        {
            // Uses the same parse-and-filter steps as HandleInventoryEvent, reusing MessageData.
            // Shelf-life changes end in the same UpdateWarnCountEvent as stock changes.
            if (messageObject.messageData == null)
            {
                return;
            }

            var messageData = messageObject.messageData.ToString();

            if (string.IsNullOrWhiteSpace(messageData))
            {
                return;
            }
            MessageData data = null;
            try
            {
                data = JsonConvert.DeserializeObject<MessageData>(messageData);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            if (data == null)
            {
                return;
            }

            if (data.productIncrInfo.IsNullOrEmpty())
            {
                return;
            }

            _logger.Info("收到mq消息推送，准备更新保质期管理预警信息");
            if (data.storeId == Global.UserInfo.user_info.storeId)
            {
                //门店匹配
                _logger.Info("mq推送终端号或门店号与当前设备一致，重新同步保质期管理预警信息");
                _eventAggregator.GetEvent<UpdateWarnCountEvent>()
                    .Publish();
            }
        }

        /// <summary>
        /// 处理经营收款码消息
        /// </summary>
        /// <param name="messageObject"></param>
        private void HandlePayCodeInfoEvent(MqttDownDataNotifyModel messageObject)
        {
            //指定经营终端
            if (messageObject.messageData == null)
            {
                return;
            }

            var messageData = messageObject.messageData.ToString();

            if (string.IsNullOrWhiteSpace(messageData))
            {
                return;
            }
            // A payment-code payload without orderNo ends handling before anything is logged.
            MessagePayCodeData MessagePayCodeData = null;
            try
            {
                MessagePayCodeData = JsonConvert.DeserializeObject<MessagePayCodeData>(messageData);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            if (MessagePayCodeData == null)
            {
                return;
            }

            if (MessagePayCodeData.orderNo.IsNullOrEmpty())
            {
                return;
            }
            _logger.Info("收到mq消息推送经营收款码消息: " + messageData);
            try
            {
                // Stays false when payTime is empty or does not parse. Such payments are then not
                // announced, shown or printed.
                bool isWithinTimeRange = false;

                // 只有当 payTime 非空时才进行时间校验
                if (!string.IsNullOrEmpty(MessagePayCodeData.payTime))
                {
                    if (DateTime.TryParse(MessagePayCodeData.payTime, out DateTime payTime))
                    {
                        var currentTime = Cashier.Common.Helper.DateTimeUtilsHelper.GetCurrentTime();
                        var timeDifference = currentTime - payTime;
                        // Requiring Days == 0 and Hours from 0 to 6 accepts differences under
                        // seven hours. For example, 6h45m gives Hours 6 and passes, 7h05m gives
                        // Hours 7 and fails, and 1d2h fails on Days. A payTime less than an hour
                        // in the future gives Hours 0 and also passes.
                        if(timeDifference.Days == 0 && timeDifference.Hours >=0 && timeDifference.Hours <= 6) 
                        {
                            isWithinTimeRange = true;
                        }

                    }
                }

                // 在不满足时间条件时，跳过播报、打印和UI提示
                if (!isWithinTimeRange)
                {
                    _logger.Info($"订单[{MessagePayCodeData.orderNo}]支付时间距离当前时间大于6小时，不进行播报、打印及提示");
                    return;
                }
              
                //播报
                if(MessagePayCodeData.proPaidAmount>0)
                    SoundUtil.PlayAudio(MessagePayCodeData.proPaidAmount, MessagePayCodeData.orderNo, GlobalData.Instance.CurAppType,"买单码收款");

                //提示
                _eventAggregator.GetEvent<PayCodeEvent>().Publish(MessagePayCodeData);

                //打印
                if (MessagePayCodeData.productInfoList.Any()

                    && Global.IsAutoPrintPaymentCode)
                {
                    PrintPaymentQROrder(MessagePayCodeData.orderNo);

                }
            }
            catch (Exception ex)
            {
                _logger.Error($"收到买单码Iot消息后执行计算时间，播报失败，错误原因：{ex}");
            }

        }
        /// <summary>
        /// Resolves IAppOrderService from the container on every call and asks it to print the
        /// order identified by orderNo.
        /// </summary>
        private async Task PrintPaymentQROrder(string orderNo)
        {
            await _containerProvider.Resolve<IAppOrderService>().PrintOrderInfoByServiceData(orderNo);

        }
        /// <summary>
        /// Uploads seven days of logs when beginDate is more than three days before today's date;
        /// otherwise it uploads three. For example, a beginDate three days ago at 08:00 is 2.67
        /// days before midnight today, so three days are uploaded.
        /// </summary>
        private void HandleDownloadLog(MqttDownDataNotifyModel messageObject)
        {
            //指定终端
            if (messageObject.messageData == null)
            {
                return;
            }

            var messageData = messageObject.messageData.ToString();

            if (string.IsNullOrWhiteSpace(messageData))
            {
                return;
            }

            MessageLogDownTime messageDataObj = null;
            try
            {
                if (!string.IsNullOrEmpty(messageData))
                {
                    messageDataObj = JsonConvert.DeserializeObject<MessageLogDownTime>(messageData);
                }
                // 日志上传日期
                if (!string.IsNullOrEmpty(messageDataObj.beginDate) && !string.IsNullOrEmpty(messageDataObj.endDate))
                {
                    // endDate must parse for the seven-day path, but its value is never compared.
                    if (DateTime.TryParse(messageDataObj.beginDate, out var beginDate) && DateTime.TryParse(messageDataObj.endDate, out var endDate))
                    {
                        if ((DateTime.Now.Date - beginDate).TotalDays > 3)
                        {
                            _uploadLog.Upload(7);
                            return;
                        }
                    }
                }
                // 历史日志上传:近三天（包含近期）
                _uploadLog.Upload(3);
            }
            catch (Exception e)
            {
                // Any exception in this block, including reading properties from a null
                // deserialization result, still uploads three days of logs before the error goes
                // to the console.
                _uploadLog.Upload(3);
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// 处理服务市场通知消息
        /// </summary>
        /// <param name="messageObject"></param>
        private void HandleServiceMarkNotifyEvent(MqttDownDataNotifyModel messageObject)
        {
            // Forwards any successfully deserialized service-market payload to
            // ServiceMarkNotifyEvent subscribers, without checking the store or the contents.
            if (messageObject.messageData == null)
                return;

            var messageData = messageObject.messageData.ToString();

            if (string.IsNullOrWhiteSpace(messageData))
                return;

            MessageServiceMarkData MessageServiceMarkData = null;
            try
            {
                MessageServiceMarkData = JsonConvert.DeserializeObject<MessageServiceMarkData>(messageData);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            if (MessageServiceMarkData == null)
                return;

            _logger.Info($"收到服务市场消息通知");
            _eventAggregator.GetEvent<ServiceMarkNotifyEvent>().Publish(MessageServiceMarkData);
        }



    }
}
