using Order.Core.Models.OrderEntitys;

namespace Order.Main.Models.TakeOrder;

/// <summary>
/// ProductType 5 marks a weighed dish: WeighDesc joins Quantity and UnitName, so 1.5 and kg give
/// "1.5kg", and it is empty otherwise. Name adds SpecName in full-width brackets only when SpecName
/// is non-empty. For refunded lines QuantityStr shows the absolute RefundQuantity, so -2 displays
/// as "2". MemoStr is empty when Memo is blank or whitespace.
/// </summary>
public class DetailFoodItem : SymeDorOrderDetail
{
    /// <summary>
    /// 菜品类型
    /// </summary>
    public FoodDetailType FoodDetailType { get; set; }

    /// <summary>
    /// 是否是组头
    /// </summary>
    public bool IsGroupHeader { get; set; }

    /// <summary>
    /// 是否是退菜
    /// </summary>
    public bool IsRefund => 1 == RefundStatus || 2 == RefundStatus;

    /// <summary>
    /// 退菜
    /// </summary>
    public bool IsRefundEx { get; set; }

    /// <summary>
    /// 菜品名称
    /// </summary>
    public string Name => string.IsNullOrEmpty(SpecName) ? ProductName : $"{ProductName}（{SpecName}）";

    /// <summary>
    /// 数量描述
    /// </summary>
    public string WeighDesc => ProductType == 5 ? $"{Quantity}{UnitName}" : string.Empty;

    /// <summary>
    /// 是否是称重商品
    /// </summary>
    public bool IsWeighFood => ProductType == 5;

    /// <summary>
    /// 获取菜品数量
    /// </summary>
    public string QuantityStr => IsRefund ? Math.Abs(RefundQuantity).ToString() : Quantity.ToString();

    /// <summary>
    /// 菜品价格
    /// </summary>
    public decimal Price { get; set; }

    /// <summary>
    /// 价格
    /// </summary>
    public string PriceStr { get; set; }

    /// <summary>
    /// 菜品单价
    /// </summary>
    public string ProdUnitAmtStr => $"{ProdUnitAmt}";

    /// <summary>
    /// 是否是套餐产品
    /// </summary>
    public bool IsPackage => false;

    /// <summary>
    /// 套餐实收金额
    /// </summary>
    public string PackagePaidAmtStr => string.Empty;

    /// <summary>
    /// 菜品属性
    /// </summary>
    public List<string> Attrs { get; set; }

    /// <summary>
    /// 加料加辣
    /// </summary>
    public List<string> Ingredients { get; set; }

    /// <summary>
    /// 合并后的属性集合
    /// </summary>
    public List<string> MergeAttrs { get; set; }

    /// <summary>
    /// 子菜品
    /// </summary>
    public List<DetailFoodItem> SubFoodItems { get; set; }

    /// <summary>
    /// 备注信息
    /// </summary>
    public string MemoStr => string.IsNullOrWhiteSpace(Memo) ? string.Empty : $"备注：{Memo}";

    /// <summary>
    /// 折扣原因
    /// </summary>
    public string DiscReason { get; set; }

    /// <summary>
    /// 折扣列表
    /// </summary>
    public List<TakeOrderDiscountItem> DiscountItems { get; set; }

    /// <summary>
    /// 优惠菜品
    /// </summary>
    public bool IsThirdDiscountFood { get; set; }
}
