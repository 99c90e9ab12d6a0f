/*
 * Payload shapes for MQTT messages: a log upload date range, an incremental download notice, and a
 * downstream notification that carries device activation data. Properties use lowercase camel-case
 * names. MqttPayloadBase and MqttSharePayNotifyModel declare no members.
 */
using System;

namespace Cashier.Model.Sys.MqttPayload
{
    public  class MqttPayloadBase
    {
        
    }
    public class MqttUploadLogModel
    {
        public DateTime beginDate { get; set; }
        public DateTime endDate { get; set; }
    }



    /// <summary>
    /// 增量下载
    /// </summary>
    public class MqttIncrementalDownModel
    {
        /// <summary>
        /// Member值为会员相关变化增量，Other值随后面业务需求进行扩展
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 消息ID
        /// </summary>
        public string notificationId{ get; set; }
    }

    public class MqttDownDataNotifyModel
    {
        public string messageId { get; set; }

        public string messageVersion { get; set; }
        public string messageType { get; set; }
        /// <summary>
        /// Untyped content, so its shape is not fixed by this class; the typed device activation
        /// fields come through data instead.
        /// </summary>
        public object messageData { get; set; }

        public MqttDeviceActiveModel data { get; set; }
    }

    public class MqttSharePayNotifyModel
    {
        
    }
    public class MqttDeviceActiveModel
    {
        public string tenantId { get; set; }

        public string storeld { get; set; }
        /// <summary>
        /// 设备号
        /// </summary>
        public string deviceNo { get; set; }
        /// <summary>
        /// 激活状态码
        /// </summary>
        public int activationMassage { get; set; }
        /// <summary>
        /// 有效期
        /// </summary>
        public string expirationDate { get; set; }
    }
}
