/*
 * Defines the JSON-bound product line of an order response, together with payment-flow and
 * discount-detail records, all read through Newtonsoft.Json. ProdDetail is the one observable
 * type. Each of its setters compares the incoming value with its backing field and returns early
 * when they are equal; otherwise it stores the value and raises PropertyChanged through
 * OnPropertyChanged, so bound views refresh only on real changes. InvStatusText and
 * IsShowChildProduct are computed and have no setters, so the setters of InvStatus and
 * ChildProductInfoList notify them as well. PayFlow and DiscDetail are plain auto-property records
 * with no notification.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Infrastructure.DTO.Promotion;
using Newtonsoft.Json;

namespace Order.Main.Models.Http.Response;

/// <summary>
/// 商品明细
/// </summary>
public class ProdDetail : INotifyPropertyChanged
{
    /// <summary>
    /// Backing fields for the notifying properties. Writing them directly skips the change check
    /// and raises no PropertyChanged, so code inside the class should go through the properties to
    /// keep bound views in step.
    /// </summary>
    private int? _discountType;
    private int _invStatus;
    private decimal _prodPaidAmt;
    private decimal _prodPrice;
    private decimal _prodUnitAmt;
    private string? _productImgUrl;
    private string? _productName;
    private int _productType;
    private decimal _saleQuantity;
    private string? _unitName;
    private decimal? _vipPrice;
    private int? _weightWay;
    private string? _productSaleNo;
    private string? _productId;
    private string? _orderProductNo;
    private string? _specId;
    private decimal _prodSubtotalAmt;
    private List<ChildProductInfo>? _childProductInfoList;
    private string? _verifyNo;
    private int _productTag;
    private decimal _prodOrderDiscAmt;
    private decimal _prodOrderAmt;
    private decimal _originalSubtotalAmt;
    private decimal _prodsubtotalDiscAmt;
    private decimal _prodSalesAmt;
    private bool _isShowOriginalSubtotalAmt;
    private int _productSaleType;

    /// <summary>
    /// Raised once per effective change, carrying the property name; it stays null until a listener
    /// subscribes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// 改价类型 1.整单 2.商品
    /// </summary>
    [JsonProperty("discountType", NullValueHandling = NullValueHandling.Ignore)]
    public int? DiscountType
    {
        get => _discountType;
        set
        {
            // Because equal values are skipped, assigning the same DiscountType again raises no
            // event. For nullable ints, null equals null but differs from 0.
            if (_discountType == value) return;
            _discountType = value;
            OnPropertyChanged(nameof(DiscountType));
        }
    }

    /// <summary>
    /// 0退货退款(商品退回入库) 1仅退款
    /// </summary>
    [JsonProperty("invStatus", NullValueHandling = NullValueHandling.Ignore)]
    public int InvStatus
    {
        get => _invStatus;
        set
        {
            if (_invStatus == value) return;
            _invStatus = value;
            // InvStatusText is computed from InvStatus and has no setter, so it is notified here.
            // For example, changing InvStatus from 0 to 1 makes bound views re-read the text and
            // switch to the refund-only label.
            OnPropertyChanged(nameof(InvStatusText));
            OnPropertyChanged(nameof(InvStatus));
        }
    }

    /// <summary>
    /// 商品已支付总金额
    /// </summary>
    [JsonProperty("prodPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal ProdPaidAmt
    {
        // With NullValueHandling.Ignore, a JSON null for this non-nullable decimal is skipped
        // during deserialization. The property then keeps its current value, which is 0 on a new
        // object, instead of failing the conversion.
        get => _prodPaidAmt;
        set
        {
            if (_prodPaidAmt == value) return;
            _prodPaidAmt = value;
            OnPropertyChanged(nameof(ProdPaidAmt));
        }
    }

    /// <summary>
    /// 零售价
    /// </summary>
    [JsonProperty("prodPrice", NullValueHandling = NullValueHandling.Ignore)]
    public decimal ProdPrice
    {
        get => _prodPrice;
        set
        {
            if (_prodPrice == value) return;
            _prodPrice = value;
            OnPropertyChanged(nameof(ProdPrice));
        }
    }

    /// <summary>
    /// 实收单价 = (prodSubtotalAmt - prodDiscAmt)/ quantity
    /// </summary>
    [JsonProperty("prodUnitAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal ProdUnitAmt
    {
        // The value is stored as delivered and is not recomputed from ProdSubtotalAmt or
        // SaleQuantity, so changing either of those leaves ProdUnitAmt as it was.
        get => _prodUnitAmt;
        set
        {
            if (_prodUnitAmt == value) return;
            _prodUnitAmt = value;
            OnPropertyChanged(nameof(ProdUnitAmt));
        }
    }

    [JsonProperty("productImgUrl", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductImgUrl
    {
        get => _productImgUrl;
        set
        {
            if (_productImgUrl == value) return;
            _productImgUrl = value;
            OnPropertyChanged(nameof(ProductImgUrl));
        }
    }

    [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductName
    {
        get => _productName;
        set
        {
            if (_productName == value) return;
            _productName = value;
            OnPropertyChanged(nameof(ProductName));
        }
    }

    [JsonProperty("productType", NullValueHandling = NullValueHandling.Ignore)]
    public int ProductType
    {
        get => _productType;
        set
        {
            if (_productType == value) return;
            _productType = value;
            OnPropertyChanged(nameof(ProductType));
        }
    }

    [JsonProperty("saleQuantity", NullValueHandling = NullValueHandling.Ignore)]
    public decimal SaleQuantity
    {
        get => _saleQuantity;
        set
        {
            if (_saleQuantity == value) return;
            _saleQuantity = value;
            OnPropertyChanged(nameof(SaleQuantity));
        }
    }

    [JsonProperty("unitName", NullValueHandling = NullValueHandling.Ignore)]
    public string? UnitName
    {
        get => _unitName;
        set
        {
            if (_unitName == value) return;
            _unitName = value;
            OnPropertyChanged(nameof(UnitName));
        }
    }

    [JsonProperty("vipPrice", NullValueHandling = NullValueHandling.Ignore)]
    public decimal? VipPrice
    {
        get => _vipPrice;
        set
        {
            // VipPrice is nullable, so a missing or null JSON value leaves it null rather than 0.
            // Setting it from null to 0 counts as a change and raises the event.
            if (_vipPrice == value) return;
            _vipPrice = value;
            OnPropertyChanged(nameof(VipPrice));
        }
    }

    [JsonProperty("weightWay", NullValueHandling = NullValueHandling.Ignore)]
    public int? WeightWay
    {
        get => _weightWay;
        set
        {
            if (_weightWay == value) return;
            _weightWay = value;
            OnPropertyChanged(nameof(WeightWay));
        }
    }

    [JsonProperty("productSaleNo", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductSaleNo
    {
        get => _productSaleNo;
        set
        {
            if (_productSaleNo == value) return;
            _productSaleNo = value;
            OnPropertyChanged(nameof(ProductSaleNo));
        }
    }
    
    [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductId
    {
        get => _productId;
        set
        {
            if (_productId == value) return;
            _productId = value;
            OnPropertyChanged(nameof(ProductId));
        }
    }

    [JsonProperty("orderProductNo", NullValueHandling = NullValueHandling.Ignore)]
    public string? OrderProductNo
    {
        get => _orderProductNo;
        set
        {
            if (_orderProductNo == value) return;
            _orderProductNo = value;
            OnPropertyChanged(nameof(OrderProductNo));
        }
    }

    [JsonProperty("specId", NullValueHandling = NullValueHandling.Ignore)]
    public string? SpecId
    {
        get => _specId;
        set
        {
            if (_specId == value) return;
            _specId = value;
            OnPropertyChanged(nameof(SpecId));
        }
    }

    /// <summary>
    /// 小计
    /// </summary>
    [JsonProperty("prodSubtotalAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal ProdSubtotalAmt
    {
        get => _prodSubtotalAmt;
        set
        {
            if (_prodSubtotalAmt == value) return;
            _prodSubtotalAmt = value;
            OnPropertyChanged(nameof(ProdSubtotalAmt));
        }
    }
    
    /// <summary>
    /// 子商品信息(仅选配类型商品有值)
    /// </summary>
    [JsonProperty("childProductInfoList", NullValueHandling = NullValueHandling.Ignore)]
    public List<ChildProductInfo>? ChildProductInfoList
    {
        get => _childProductInfoList;
        set
        {
            // Equals on lists compares references. Assigning a new list with the same items
            // therefore still raises both events, while adding or removing items in the existing
            // list raises neither, and IsShowChildProduct is not re-read.
            if (Equals(_childProductInfoList, value)) return;
            _childProductInfoList = value;
            OnPropertyChanged(nameof(IsShowChildProduct));
            OnPropertyChanged(nameof(ChildProductInfoList));
        }
    }

    /// <summary>
    /// 核销单号
    /// </summary>
    public string? verifyNo
    {
        // verifyNo and the lowercase amount properties after it carry no JsonProperty, so
        // Newtonsoft.Json binds them by their own member names. Nulls are not skipped for them, so
        // a JSON null for a non-nullable one fails conversion instead of being ignored.
        get => _verifyNo;
        set
        {
            if (_verifyNo == value) return;
            _verifyNo = value;
            OnPropertyChanged(nameof(verifyNo));
        }
    }

    /// <summary>
    /// 商品状态：0正常；1赠送；4删除(作废)
    /// </summary>
    public int productTag
    {
        // The tag is stored as received; nothing here limits it to the values listed in the
        // summary.
        get => _productTag;
        set
        {
            if (_productTag == value) return;
            _productTag = value;
            OnPropertyChanged(nameof(productTag));
        }
    }

    /// <summary>
    /// 商品优惠金额
    /// </summary>
    public decimal prodOrderDiscAmt
    {
        get => _prodOrderDiscAmt;
        set
        {
            if (_prodOrderDiscAmt == value) return;
            _prodOrderDiscAmt = value;
            OnPropertyChanged(nameof(prodOrderDiscAmt));
        }
    }

    /// <summary>
    /// 商品实付金额
    /// </summary>
    public decimal prodOrderAmt
    {
        get => _prodOrderAmt;
        set
        {
            if (_prodOrderAmt == value) return;
            _prodOrderAmt = value;
            OnPropertyChanged(nameof(prodOrderAmt));
        }
    }
    
    /// <summary>
    /// 商品原右侧栏小计
    /// </summary>
    public decimal originalSubtotalAmt
    {
        get => _originalSubtotalAmt;
        set
        {
            if (_originalSubtotalAmt == value) return;
            _originalSubtotalAmt = value;
            OnPropertyChanged(nameof(originalSubtotalAmt));
        }
    }
    
    /// <summary>
    /// 商品右侧栏小计优惠金额
    /// </summary>
    public decimal prodsubtotalDiscAmt
    {
        get => _prodsubtotalDiscAmt;
        set
        {
            if (_prodsubtotalDiscAmt == value) return;
            _prodsubtotalDiscAmt = value;
            OnPropertyChanged(nameof(prodsubtotalDiscAmt));
        }
    }
    
    /// <summary>
    /// 商品右侧栏小计实付金额
    /// </summary>
    public decimal prodSalesAmt
    {
        get => _prodSalesAmt;
        set
        {
            if (_prodSalesAmt == value) return;
            _prodSalesAmt = value;
            OnPropertyChanged(nameof(prodSalesAmt));
        }
    }
    
    /// <summary>
    /// 是否展示原始小计
    /// </summary>
    public bool IsShowOriginalSubtotalAmt
    {
        get => _isShowOriginalSubtotalAmt;
        set
        {
            if (_isShowOriginalSubtotalAmt == value) return;
            // IsShowOriginalSubtotalAmt also has no JsonProperty, so it is read and written under
            // its own member name like the amount properties above it.
            _isShowOriginalSubtotalAmt = value;
            OnPropertyChanged(nameof(IsShowOriginalSubtotalAmt));
        }
    }

    /// <summary>
    /// Any value other than 0, not only 1, yields the refund-only label. Because this property and
    /// IsShowChildProduct have a getter but no JsonIgnore, they are written when the object is
    /// serialized and skipped when it is read, since they cannot be set.
    /// </summary>
    public string InvStatusText => InvStatus == 0 ? "退货退款(商品退回入库)" : "仅退款";
    
    /// <summary>
    /// 商品优惠方式
    /// </summary>
    public List<DiscountShowItem> DiscountShowList
    {
        get => _discountShowList;
        set
        {
            // This uses reference comparison, as ChildProductInfoList does, so in-place changes to
            // the list raise nothing.
            if (Equals(_discountShowList, value)) return;
            _discountShowList = value;
            OnPropertyChanged(nameof(DiscountShowList));
        }
    }
    
    /// <summary>
    /// 商品优惠方式
    /// </summary>
    public int ProductSaleType
    {
        get => _productSaleType;
        set
        {
            if(_productSaleType == value) return;
            _productSaleType = value;
            OnPropertyChanged(nameof(ProductSaleType));
        }
    }

    /// <summary>
    /// 是否显示子商品(仅选配类型商品有效)
    /// </summary>
    public bool IsShowChildProduct => ChildProductInfoList is {Count: > 0};

    /// <summary>
    /// Initialized to an empty list, so DiscountShowList is not null on a new object even though
    /// the field is declared after the properties. A caller can still assign null through the
    /// setter.
    /// </summary>
    private List<DiscountShowItem> _discountShowList = new List<DiscountShowItem>();

    /// <summary>
    /// Protected so that derived classes can raise notifications for their own properties. The
    /// null-conditional call reads the event once, and with no subscribers nothing happens.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

/// <summary>
/// Payment-flow record bound straight from JSON, with no change notification. PayVoucherName has no
/// JsonProperty and is matched by its own name, and the decimal amounts stay 0 when the JSON omits
/// them or sends null.
/// </summary>
public class PayFlow
{
    /// <summary>
    /// 找零金额
    /// </summary>
    [JsonProperty("changeAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal ChangeAmt { get; set; }

    /// <summary>
    /// 订单编号
    /// </summary>
    [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
    public string OrderNo { get; set; }

    /// <summary>
    /// 支付方式后缀
    /// </summary>
    [JsonProperty("payFlowNo", NullValueHandling = NullValueHandling.Ignore)]
    public string PayFlowNo { get; set; }

    /// <summary>
    /// 支付方式名称
    /// </summary>
    [JsonProperty("payName", NullValueHandling = NullValueHandling.Ignore)]
    public string PayName { get; set; }

    /// <summary>
    /// 支付时间
    /// </summary>
    [JsonProperty("payTime", NullValueHandling = NullValueHandling.Ignore)]
    public string PayTime { get; set; }

    /// <summary>
    /// 支付项名称
    /// </summary>
    public string PayVoucherName { get; set; }

    /// <summary>
    /// 下单支付金额
    /// </summary>
    [JsonProperty("paidAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal PaidAmt { get; set; }
    
    /// <summary>
    /// 付款金额
    /// </summary>
    [JsonProperty("paymentAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal PaymentAmt { get; set; }

    /// <summary>
    /// 应收 正 实收 负
    /// </summary>
    [JsonProperty("pmSign", NullValueHandling = NullValueHandling.Ignore)]
    public string PmSign { get; set; }

    /// <summary>
    /// 退款金额
    /// </summary>
    [JsonProperty("refundAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal RefundAmt { get; set; }

    /// <summary>
    /// 外部交易号
    /// </summary>
    [JsonProperty("outTradeNo", NullValueHandling = NullValueHandling.Ignore)]
    public string OutTradeNo { get; set; }
}

/// <summary>
/// Discount-detail record. LabelType and the text fields are nullable, while DiscAmt and
/// DiscountRatio default to 0 when absent. payDisc has no JsonProperty, so it is bound by its
/// member name.
/// </summary>
public class DiscDetail
{
    /// <summary>
    /// 营销标签类型，0: 商品标签 1: 整单标签 2 商品标签赠品
    /// </summary>
    [JsonProperty("labelType", NullValueHandling = NullValueHandling.Ignore)]
    public int? LabelType { get; set; }
    /// <summary>
    /// 活动编号
    /// </summary>
    [JsonProperty("activityNumber", NullValueHandling = NullValueHandling.Ignore)]
    public string? ActivityNumber { get; set; }

    /// <summary>
    /// 活动名称
    /// </summary>
    [JsonProperty("activityName", NullValueHandling = NullValueHandling.Ignore)]
    public string? ActivityName { get; set; }

    /// <summary>
    /// 优惠金额
    /// </summary>
    [JsonProperty("discAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal DiscAmt { get; set; }

    /// <summary>
    /// 活动类型
    /// </summary>
    [JsonProperty("activityType", NullValueHandling = NullValueHandling.Ignore)]
    public string? ActivityType { get; set; }

    /// <summary>
    /// 商品编号
    /// </summary>
    [JsonProperty("productSaleNo", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductSaleNo { get; set; }

    /// <summary>
    /// 折扣
    /// </summary>
    [JsonProperty("discountRatio", NullValueHandling = NullValueHandling.Ignore)]
    public decimal DiscountRatio { get; set; }

    /// <summary>
    /// 订单优惠支付金额
    /// </summary>
    public int payDisc { get; set; }
}
