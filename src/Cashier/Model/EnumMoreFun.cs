namespace Cashier.Model
{
    /// <summary>
    /// Values 0 to 21 are explicit and contiguous, so they stay stable if members are reordered.
    /// </summary>
    public enum EnumMoreFun
    {
        OpenCashView = 0, //开钱箱
        ManualVeritifacteView = 1,//手工核销
        QuickModifyPriceView = 2,//快速调价
        ProductCheckViewModel = 3,//商品盘点
        RefundView = 4,//退款
        SalesFlowView = 5, //销售流水
        /// <summary>
        /// This is a separate value from SalesFlowView, 5, despite the same label.
        /// </summary>
        SalesFlowtTabView = 6, //销售流水
        StoreAskProductView = 7, //门店要货
        StoreDispatchGoodsView = 8,//门店到货
        LabelDataView = 9, //标签流水
        QueryProductView = 10, //查询商品
        IsOpenPrintView = 11, //打印销售小票
        LockScreenView = 12, //锁定界面
        ResOriginalPrice = 13, //还原原价
        BuyOnceCard = 14, //购买计次卡
        ConsumeOnceCard = 15, //消费计次卡
        VerifyCoupon = 16, //核销优惠券
        VoucherPackage = 17,  //凭证补录
        QueueNumberWindow = 18, //排号窗口
        SalesmanView = 19, //业务员
        QueryProcurementHarvest = 20, // 查询收货记录
        PurchaseReturn = 21, // 采购退货
    }
}
