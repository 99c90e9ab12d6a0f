/*
 * Declares the Prism events the cashier uses to pass messages between views and services. Each
 * class is a PubSubEvent, with or without a payload type. Code gets the single instance from the
 * event aggregator and publishes to it. Each subscriber receives the payload object that was
 * published.
 */
using System.Collections.Generic;
using Cashier.Common.Model;
using Prism.Events;

namespace Cashier.Common.Event
{
    #region 

    /// <summary>
    /// 离线状态改变事件
    /// </summary>

    public class OfflineChangeEvent : PubSubEvent<bool>
    {
        /// <summary>
        /// The bool payload carries the offline state that subscribers act on.
        /// </summary>
        public OfflineChangeEvent() : base()
        {
        }
    }

    #endregion

    #region 刷新新品列表

    /// <summary>
    /// 快捷菜单 添加新商品
    /// </summary>

    public class FastAddProductEvent : PubSubEvent<string>
    {
        public FastAddProductEvent() : base()
        {
        }
    }

    #endregion
   

    #region main获得焦点

    /// <summary>
    /// 主页面获取焦点
    /// </summary>
    public class MainGetFocusEvent : PubSubEvent
    {
        public MainGetFocusEvent() : base()
        {
        }
    }

    #endregion

    #region 服务商传播标记
    /// <summary>
    /// 服务商标记事件
    /// </summary>
    public class MainServiceMarkExpireEvent : PubSubEvent
    {
        public MainServiceMarkExpireEvent() : base()
        {
        }
    }

    #endregion

    #region 更新商品库存事件

    /// <summary>
    /// 更新商品列表事件
    /// </summary>
    public class RefreshProductEvent : PubSubEvent<string>
    {
        public RefreshProductEvent() : base()
        {
        }
    }

    /// <summary>
    /// 更新单个商品事件
    /// </summary>
    public class RefreshSingleProcudeEvent : PubSubEvent<ProductData>
    {
        public RefreshSingleProcudeEvent() : base()
        {
        }
    }
    #endregion 


    #region 商品获取焦点

    /// <summary>
    /// 商品页面获取焦点
    /// </summary>
    public class GoodGetFocusEvent : PubSubEvent
    {
        public GoodGetFocusEvent() : base()
        {
        }
    }

    #endregion

    #region 

    /// <summary>
    /// 主页面搜索
    /// </summary>

    public class MainSearchEvent : PubSubEvent<bool>
    {
        public MainSearchEvent() : base()
        {
        }
    }

    /// <summary>
    /// 盘点单列表刷新
    /// </summary>

    public class InventoryListRefresh : PubSubEvent
    {
        public InventoryListRefresh() : base()
        {
        }
    }

    #endregion

    #region 

    /// <summary>
    /// 库存预警事件
    /// </summary>

    public class UpdateWarnCountEvent : PubSubEvent
    {
        public UpdateWarnCountEvent() : base()
        {
        }
    }

    #endregion

    #region 

    /// <summary>
    /// 收银工具页面二维码事件
    /// </summary>

    public class PayCodeEvent : PubSubEvent<MessagePayCodeData>
    {
        public PayCodeEvent() : base()
        {
        }
    }

    #endregion

    #region 刷新商品详情信息事件
    /// <summary>
    /// The events from here onward declare no constructor, so the compiler's default one is used.
    /// It behaves the same as the explicit ": base()" constructors above.
    /// </summary>
    public class ProductDetailInfoRefreshEvent : PubSubEvent<string>
    {
        
    }
    #endregion

    #region 刷新商品盘点信息事件
    /// <summary>
    /// The payload is typed as object, so each subscriber has to cast it to the type it expects.
    /// </summary>
    public class UpdataInventoryInfoEvent : PubSubEvent<object>
    {

    }
    #endregion

    #region 登出事件
    public class LoginOutEvent : PubSubEvent
    {
    }
    #endregion

    #region 扫描商品二维码事件
    public class ModelScanBarCodeEvent : PubSubEvent<string>
    {
       
    }
    #endregion 

    #region 订单流水状态改变事件
    public class OrderFlowChangeEvent : PubSubEvent
    {

    }
    #endregion

    #region 清除平台Hosting事件
    public class ClearPlatEvent : PubSubEvent<string>
    {

    }
    #endregion

    #region 保存订单成功事件
    public class OrderSaveSucessEvent : PubSubEvent
    {
    }
    #endregion

    #region 副屏消息事件
    public class ViceScreenMessageEvent : PubSubEvent<MessageBase>
    {
    }
    /// <summary>
    /// OpenCashBoxEvent carries no payload and is declared alongside the second-screen message
    /// event.
    /// </summary>
    public class OpenCashBoxEvent : PubSubEvent { }
    #endregion

    #region 主屏消息事件
    /// <summary>
    /// 主屏消息事件
    /// </summary>
    public class MainMessageEvent : PubSubEvent<MessageBase>
    {
    }
    #endregion

    #region 退款事件
    public class TakeRefundEvent : PubSubEvent
    {
    }
    #endregion

    #region 打开主窗口事件
    /// <summary>
    /// 打开主窗口事件
    /// </summary>
    public class OpenMainWindowEvent : PubSubEvent
    {
    }
    #endregion

    #region 壹佳壹、南天云印事件

    /// <summary>
    /// 关闭商品波纹效果事件
    /// </summary>
    public class CloseMaskEvent : PubSubEvent<string>
    {

    }
    #endregion

    #region 云打印机网络状态改变事件
    /// <summary>
    /// 云打印机网络状态改变事件
    /// </summary>
    public class CloudPrinterNetStatusChangeEvent : PubSubEvent<bool>
    {

    }
    #endregion

    #region 刷新短信数量事件
    /// <summary>
    /// 刷新短信数量事件
    /// </summary>
    public class RefreshSmsCountEvent : PubSubEvent
    {

    }
    #endregion

    #region 更新主副屏 副屏标题事件
    /// <summary>
    /// 更新主副屏 副屏标题事件
    /// </summary>
    public class UpdateSecondViewTitleEvent: PubSubEvent<string>
    {
    }
    #endregion

    #region 更新商品停售状态事件
    /// <summary>
    /// Every subscriber receives the same list reference that the publisher sent. If a subscriber
    /// changes the list, the publisher and any later subscribers see the change.
    /// </summary>
    public class UpdateProductSoldOutStatusEvent : PubSubEvent<List<long>>
    {
    }
    #endregion

    #region 刷新活动事件
    public class RefreshActivityEvent : PubSubEvent
    {
    }
    #endregion

    public class ShowMemberTiptextEvent: PubSubEvent { }


    #region 一级菜单排序 
    public class BtnSortReloadEvent: PubSubEvent
    {
    }
    #endregion

    #region 取消多券后展示单券
    public class CancelGroupCouponEvent : PubSubEvent<string>
    {
    }
    #endregion
}
