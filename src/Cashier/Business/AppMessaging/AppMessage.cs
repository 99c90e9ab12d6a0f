/*
 * Defines typed application messages: each message carries a Data payload of its type parameter
 * and names its kind through MessageType, which every subclass must supply; the sale-config
 * message can be built empty or with the new config.
 */
using Cashier.Infrastructure.Model;
using Cashier.Model.Sale;
using Cashier.Model.Sys.Ai;

namespace Cashier.Business.AppMessaging
{
    // 所有消息的基类
    public abstract class AppMessage<T>
    {
        public abstract AppMessageType MessageType { get; }

        public T Data { get; set; }

        // 构造函数必须是受保护的，防止直接实例化基类
        protected AppMessage() { }
    }

    //收银参数配置变更消息
    public class SaleConfigChangedMessage : AppMessage<SaleConfig>
    {
        public SaleConfigChangedMessage() { }

        public SaleConfigChangedMessage(SaleConfig posConfig)
        {
            Data = posConfig;
        }

        public override AppMessageType MessageType => AppMessageType.SaleConfigChanged;
    }

    //AI开功能设置变更的消息
    internal class AiSettingChangedMessage : AppMessage<AiSetting>
    {
        public override AppMessageType MessageType => AppMessageType.AiSettingChanged;
    }

}
