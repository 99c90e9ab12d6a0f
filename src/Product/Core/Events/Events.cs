/*
 * Declares Prism event types for the product and stock screens. Each class serves only as a key
 * for IEventAggregator.GetEvent<T>(). Its generic argument is the payload that publishers pass to
 * Publish and that subscribers receive. Classes without a generic argument derive from the
 * payloadless PubSubEvent and only signal that something happened.
 */
using Cashier.Common;
using Infrastructure.DTO.Product;
using Prism.Events;
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Stock;
using System.Windows;

namespace Product.Core.Events
{
    /// <summary>
    /// 全局数据更新事件
    /// </summary>
    public class DownLoadNotifyEvent : PubSubEvent<(bool flag, int type)>
    {

    }

    /// <summary>
    /// 扫描按钮触发事件
    /// 获取返回
    /// </summary>
    public class ScanBarCodeEvent : PubSubEvent<string>
    {

    }
    /// <summary>
    /// Subscribers receive a BusinessTypeEnum value rather than text.
    /// </summary>
    public class DetailViewChangeTextEvent : PubSubEvent<BusinessTypeEnum>
    {

    }
    /// <summary>
    /// The payload is a whole InOutStockTotalInfo record, while the check and waste detail events
    /// below carry only a string.
    /// </summary>
    public class QueryInStockRecordsDetailEvent : PubSubEvent<InOutStockTotalInfo>
    {

    }
    
    public class QueryInCheckRecordsDetailEvent : PubSubEvent<string>
    {

    }
    public class QueryWasteRecordsDetailEvent : PubSubEvent<string>
    {

    }
    /// <summary>
    /// The payload is typed as object, so each subscriber must test or cast it itself.
    /// </summary>
    public class StockCheckPrintEvent : PubSubEvent<object>
    {

    }

    /// <summary>
    /// 商品总导航值传递
    /// </summary>
    public class ProductNavEvent
    {
    }

    /// <summary>
    /// 刷新商品列表
    /// </summary>
    public class RefreshProductListEvent : PubSubEvent<bool>
    {

    }

    /// <summary>
    /// 滚动条
    /// </summary>
    public class RefreshScorllerEvent : PubSubEvent { }

    /// <summary>
    /// 列表更新一条数据
    /// </summary>
    public class UpdateListSingleDataEvent : PubSubEvent<Model.Response.InvBatchExpireResp> { }

    /// <summary>
    /// 刷新列表数据并把ScollViewer滚到最顶
    /// </summary>
    public class StockRefreshScorllerEvent : PubSubEvent<StockTitleEmun> { }

    /// <summary>
    /// 数据刷新之后定位焦点
    /// </summary>
    public class StockGetFocusEvent : PubSubEvent<StockTitleEmun> { }

    /// <summary>
    /// 刷新拆包列表
    /// </summary>
    public class RefreshPackListEvent : PubSubEvent { }

    /// <summary>
    /// 拆包列表数量刷新
    /// </summary>
    public class RefrashPackCountEvent : PubSubEvent<int> { }

    /// <summary>
    /// 刷新多规格列表
    /// </summary>
    public class RefrashMultipleSpecListEvent : PubSubEvent { }

    /// <summary>
    /// 多规格列表数量刷新
    /// </summary>
    public class RefrashMultipleSpecCountEvent:PubSubEvent<int> { }
}
