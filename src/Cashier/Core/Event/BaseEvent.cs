/*
 * Declares the Prism event types that view models publish and subscribe to through the shared
 * IEventAggregator, so modules can exchange notices without holding references to each other.
 * Every event class here is empty. A plain PubSubEvent subclass is a signal with no payload, while
 * a PubSubEvent<T> subclass hands one value of T to each subscriber. The class itself is the
 * channel key: GetEvent<T>() returns one shared instance per aggregator, so a publisher and a
 * subscriber only meet when they name the same class. ScaleWeight is the only non-event type here
 * and is the payload of ScaleWeightDataEvent.
 */
using Prism.Events;
using Cashier.Model.Pay;
using System.Collections.Generic;
using Cashier.Infrastructure.Model;
using Cashier.Model;
using Cashier.Common.Model;
using Cashier.Core.Interface;
using Cashier.Core.Enums;
using Cashier.Core.Model;
using Cashier.Model.Pay.New;
using Cashier.Model.Enums;

namespace Cashier.Core.Event
{
    #region 业务相关
    /// <summary>
    /// A signal with no payload, so subscribers register an Action that takes no arguments.
    /// </summary>
    public class UnLoadSubContentEvent : PubSubEvent
    { }
    /// <summary>
    /// The payload is the SaleConfig object the publisher passes.
    /// </summary>
    public class SaleConfigChangedEvent : PubSubEvent<SaleConfig>
    { }
    /// <summary>
    /// The payload is a ProductShowInfo.
    /// </summary>
    public class ProductShowConfigChangedEvent : PubSubEvent<ProductShowInfo>
    { }
    /// <summary>
    /// A signal with no payload.
    /// </summary>
    public class OrderFinishEvent : PubSubEvent
    { }
    /// <summary>
    /// A signal with no payload.
    /// </summary>
    public class ShowCommUseHotKeyEvent : PubSubEvent
    { }
    /// <summary>
    /// This is an event class even though it has no Event suffix, and its payload is a PaysContext.
    /// </summary>
    public class SchoolPayErrorOrder : PubSubEvent<PaysContext>
    { }
    /// <summary>
    /// 关闭支付结果事件
    /// </summary>
    public class ClosePayResultEvent : PubSubEvent
    { }
    /// <summary>
    /// The payload is a plain string, and the code here puts no format on it.
    /// </summary>
    public class PayTitleBackgroundChangedEvent : PubSubEvent<string>
    { }
    /// <summary>
    /// The payload is a bool.
    /// </summary>
    public class PayCloseVisChangedEvent : PubSubEvent<bool>
    { }
    /// <summary>
    /// The payload is a decimal amount.
    /// </summary>
    public class UpdatePayAmountEvent : PubSubEvent<decimal>
    { }
    /// <summary>
    /// A signal with no payload.
    /// </summary>
    public class MemberLogOutEvent : PubSubEvent
    { }
    /// <summary>
    /// 支付方式重新刷新
    /// </summary>
    public class PayTypeReloadEvent : PubSubEvent
    { }
    /// <summary>
    /// This is a channel separate from PayTypeReloadEvent, so publishing one does not reach
    /// subscribers of the other.
    /// </summary>
    public class PayTypeN7ReloadEvent : PubSubEvent
    { }
    /// <summary>
    /// The payload type is named in full as Cashier.Model.Home.PreferentialItem.
    /// </summary>
    public class UpdateDistinyEvent : PubSubEvent<Cashier.Model.Home.PreferentialItem>
    { }

    /// <summary>
    /// The payload is a whole List&lt;OperationMenus&gt;, not a single item.
    /// </summary>
    public class RefreshOperationMenusEvent : PubSubEvent<List<OperationMenus>>
    { }
    /// <summary>
    /// 进入热键界面事件
    /// </summary>
    public class HomeHotHeyLoadEvent : PubSubEvent
    { }
    /// <summary>
    /// 离开热键界面事件
    /// </summary>
    public class HomeHotHeyUnLoadEvent : PubSubEvent
    { }

    /// <summary>
    /// 一线操作关闭
    /// </summary>
    public class OperationCloseEvent : PubSubEvent
    { }

    /// <summary>
    /// 称重支付关闭
    /// </summary>
    public class FreshWeightPayCloseEvent : PubSubEvent
    { }
    /// <summary>
    /// 称重支付-称重设置改价消息
    /// </summary>
    public class FreshChangePriceMessageEvent : PubSubEvent<MessageBase>
    { }
    /// <summary>
    /// 称重支付-取消支付
    /// </summary>
    public class FreshCancelPayEvent : PubSubEvent
    { }
    /// <summary>
    /// 称重支付-关闭右侧支付界面
    /// </summary>
    public class FreshCloseRightPayViewEvent : PubSubEvent
    { }
    /// <summary>
    /// 刷新支付界面二维码动画
    /// </summary>
    public class OfflineCodeAnimationEvent : PubSubEvent
    { }
    /// <summary>
    /// 硬件信息关闭
    /// </summary>
    public class DeviceInfoViewCloseEvent : PubSubEvent
    { }

    /// <summary>
    /// 扫码支付中，从别的模块跳转过来，关闭支付中
    /// </summary>
    public class PayingCloseEvent : PubSubEvent
    { }

    /// <summary>
    /// 校园卡支付参数改变事件
    /// </summary>
    public class SchoolPayParaChangeEvent : PubSubEvent
    { }

    /// <summary>
    /// 网络状态改变
    /// </summary>
    public class NetStatusChangeEvent : PubSubEvent<bool>
    { }

    /// <summary>
    /// AI 是否开启
    /// </summary>
    public class AiIsCheckedEvent : PubSubEvent<bool>
    { }

    /// <summary>
    /// One channel carries every AiOperationType value (Defalut, Pay, Auto and Start), and
    /// subscribers receive that value as the payload.
    /// </summary>
    public class ExcuteAiEvent : PubSubEvent<AiOperationType>
    { }

    /// <summary>
    /// A signal with no payload.
    /// </summary>
    public class AiStableEvent : PubSubEvent { }
    /// <summary>
    /// A signal with no payload, and a channel separate from AiStableEvent.
    /// </summary>
    public class AiSNoWeightEvent : PubSubEvent { }

    /// <summary>
    /// The payload is a CombineData, whose Price is a string while NetWeight and TotalPrice are
    /// decimals.
    /// </summary>
    public class CombineEvent : PubSubEvent<CombineData> { }

    /// <summary>
    /// A signal with no payload.
    /// </summary>
    public class OemThemeRefreshEvent : PubSubEvent { }

    /// <summary>
    /// 刷新FCToken
    /// </summary>
    public class RefreshFcTokenEvent : PubSubEvent { }

    /// <summary>
    /// 刷新营销支持折扣信息
    /// </summary>
    public class RefreshSupportDiscountEvent : PubSubEvent { }

    /// <summary>
    /// 购物车开始刷新
    /// </summary>
    public class RefreshingShopcartEvent : PubSubEvent { }

    /// <summary>
    /// 刷新扩展按钮信息
    /// </summary>
    public class RefreshVocherPayBtnStatus : PubSubEvent<bool> { }

    /// <summary>
    /// 团购流程商品已经添加到购物车
    /// </summary>
    public class AddGroupVocherFlowToRefShopCartAfterEvent : PubSubEvent<string>
    { }

    /// <summary>
    /// The payload is a dictionary keyed by string, with GroupBuyObject values.
    /// </summary>
    public class GroupBuyFlowChanged : PubSubEvent<Dictionary<string,GroupBuyObject>> { }
    #endregion



    #region 布局消息
    /// <summary>
    /// Shell层通知消息
    /// </summary>
    public class ShellMessageEvent : PubSubEvent<MessageBase>
    { }
    /// <summary>
    /// 重新加载支付信息
    /// </summary>
    public class ReloadPaymentEvent : PubSubEvent
    { }

    /// <summary>
    /// 收银台通知消息
    /// </summary>
    public class CashMessageEvent : PubSubEvent<MessageBase>
    { }

    /// <summary>
    /// 设置信息消息
    /// </summary>
    public class SettingMessageEvent : PubSubEvent<MessageBase>
    { }

    /// <summary>
    /// 隐藏左上角消息
    /// </summary>
    public class HideLeftNavMessageEvent : PubSubEvent<MessageBase>
    { }

    /// <summary>
    /// 菜单消息
    /// </summary>
    public class MenuMessageEvent : PubSubEvent<MessageBase>
    { }

    /// <summary>
    /// 商品选择消息
    /// </summary>
    public class SelectedGoodsMessageEvent : PubSubEvent<MessageBase>
    { }

    /// <summary>
    /// 称重消息
    /// </summary>
    public class WeighMessageEvent : PubSubEvent<MessageBase>
    { }

    /// <summary>
    /// 称重数据消息
    /// </summary>
    public class ScaleWeightDataEvent : PubSubEvent<ScaleWeight>
    { }

    /// <summary>
    /// 左边菜单消息
    /// </summary>
    public class LeftMenuEvent : PubSubEvent<MessageBase>
    { }

    /// <summary>
    /// 购物车添加商品
    /// </summary>
    public class ShoppingCartAddProductEvent : PubSubEvent<MessageBase>
    { }


    /// <summary>
    /// 服务标记消息
    /// </summary>
    public class ServiceMarkNotifyEvent : PubSubEvent<MessageServiceMarkData>
    { }

    /// <summary>
    /// 称重数据
    /// </summary>
    public class ScaleWeight
    {
        /// <summary>
        /// 皮重
        /// </summary>
        public decimal TareWeight { get; set; }
        /// <summary>
        /// 净重
        /// </summary>
        public decimal NetWeight { get; set; }
        /// <summary>
        /// 物理称状态
        /// </summary>
        public int WeightStatusNew { get; set; }
    }

    #endregion



    #region MVVM

    /// <summary>
    /// MVVM 中的 ViewModel层之间消息传递的事件
    /// </summary>
    public class SendMessageEvent : PubSubEvent<IBaseModel>
    {
    }

    /// <summary>
    /// The payload is a value tuple of OperationType, PayTypeModel and string, which subscribers
    /// read as Item1, Item2 and Item3 unless they deconstruct it.
    /// </summary>
    public class FWMergePayOperationEvent : PubSubEvent<(OperationType, PayTypeModel, string)>
    { }

    /// <summary>
    /// A signal with no payload, and a channel separate from FWMergePayOperationEvent.
    /// </summary>
    public class FWMergePayClearEvent : PubSubEvent
    { }
    #endregion
}
