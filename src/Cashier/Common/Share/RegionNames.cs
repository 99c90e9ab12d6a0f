/*
 * Supplies the fixed string names of the UI regions that views are placed into, covering the main
 * shell, the daily cashier work areas, overlays and masks, member, label, stock and settings
 * panels, and the on-screen keyboard hosts. Almost every value comes from nameof, so each string
 * is exactly its own identifier and changes whenever that identifier is renamed. One value,
 * NotClose_MaskHost, is built from another at compile time, so those two stay linked. Code that
 * registers a view and code that navigates to it must use the same constant for the names to
 * match.
 */
namespace Cashier.Common.Share
{
    /// <summary>
    /// Holds only const strings, so each value is copied into any calling assembly at compile time,
    /// and a caller built against an older copy keeps the old text until it is rebuilt.
    /// </summary>
    public static class RegionNames
    {
        /// <summary>
        /// Evaluates to the text "MainRegion", spelled the same as the identifier.
        /// </summary>
        public const string MainRegion = nameof(MainRegion);
        /// <summary>
        /// Evaluates to "OverlayRegion"; OverlayWithTitleRegion and FullScreenOverlay below are
        /// separate keys with their own text and are not derived from this one.
        /// </summary>
        public const string OverlayRegion = nameof(OverlayRegion);
        /// <summary>
        /// 日常收银容器
        /// </summary>
        public const string MainSecondRegion = nameof(MainSecondRegion);
        /// <summary>
        /// 日常收银工作区
        /// </summary>
        public const string MainSecondWorkRegion = nameof(MainSecondWorkRegion);
        /// <summary>
        /// 支付结果容器，暂未处理左上角物理返回按钮事件，特殊事件用MainSecondWorkRegion嵌套到本区域
        /// </summary>
        public const string PayResultRegion = nameof(PayResultRegion);
        /// <summary>
        /// 日常收银工作区-三级页面，所有三级页面需要右上角返回的都放在这
        /// </summary>
        public const string ThirdRegion = nameof(ThirdRegion);
        /// <summary>
        /// 日常收银工作区-结果展示，不带左侧内容
        /// </summary>
        public const string OverlayWithTitleRegion = nameof(OverlayWithTitleRegion);
        /// <summary>
        /// 日常收银工作区-结果展示，不带任何内容
        /// </summary>
        [Obsolete("弃用")]
        public const string FullScreenOverlay = nameof(FullScreenOverlay);
        /// <summary>
        /// The value is the identifier exactly as written, "MianTopRegion", so any view or lookup
        /// that names this region by literal text must use that same spelling.
        /// </summary>
        public const string MianTopRegion = nameof(MianTopRegion);
        /// <summary>
        /// Evaluates to "MainLeftRegion".
        /// </summary>
        public const string MainLeftRegion = nameof(MainLeftRegion);
        /// <summary>
        /// AI小助手区域
        /// </summary>
        public const string AiRegion = nameof(AiRegion);

        /// <summary>
        /// Evaluates to "MainWorkRegion", a different key from MainSecondWorkRegion and
        /// SecondWorkRegion even though the names are close.
        /// </summary>
        public const string MainWorkRegion = nameof(MainWorkRegion);
        /// <summary>
        /// 小蓝店长区域
        /// </summary>
        public const string DraveRioRegion = nameof(DraveRioRegion);
        /// <summary>
        /// SecondWorkRegion and ThirdWorkRegion are distinct keys from MainSecondWorkRegion and
        /// ThirdRegion above, so picking the wrong one of these similar names targets a different
        /// region.
        /// </summary>
        public const string SecondWorkRegion = nameof(SecondWorkRegion);
        /// <summary>
        /// Evaluates to "ThirdWorkRegion", not "ThirdRegion".
        /// </summary>
        public const string ThirdWorkRegion = nameof(ThirdWorkRegion);
        /// <summary>
        /// The value is "MianShoppingCartRegion" as spelled; the fresh-weight cart uses its own
        /// key, FreshWeight_ShoppingCartRegion.
        /// </summary>
        public const string MianShoppingCartRegion = nameof(MianShoppingCartRegion);

        /// <summary> 登录右侧区域</summary>
        public const string LoginRightRegion = nameof(LoginRightRegion);

        /// <summary>收银会员首页区域</summary>
        public const string MemberHomeRegion = nameof(MemberHomeRegion);
        /// <summary>收银会员右侧区域</summary>
        public const string MemberRightRegion = nameof(MemberRightRegion);
        /// <summary>收银会员信息区域</summary>
        public const string MemberInfoRegion = nameof(MemberInfoRegion);
        /// <summary>收银会员卡区域</summary>
        public const string MemberCardRegion = nameof(MemberCardRegion);
        /// <summary>收银会员充值支付区域</summary>
        public const string MemberRechargePayRegion = nameof(MemberRechargePayRegion);

        /// <summary>标签打印主区域</summary>
        public const string LabelPrintMainRegion = nameof(LabelPrintMainRegion);


        /// <summary>
        /// 商超右侧物品区域
        /// </summary>
        public const string SuperMarket_Right = nameof(SuperMarket_Right);
        /// <summary>
        /// 商超已选物品区域
        /// </summary>
        public const string SuperMarket_SelectGoods = nameof(SuperMarket_SelectGoods);

        /// <summary>
        /// 支付首页
        /// </summary>
        public const string PayHome = nameof(PayHome);
        /// <summary>
        /// 统计数据
        /// </summary>
        public const string StatisticalData = nameof(StatisticalData);

        /// <summary>
        /// AI参数设置
        /// </summary>
        public const string AiSetting = nameof(AiSetting);

        /// <summary>
        /// Evaluates to "MaskHost_Pay" as a plain nameof, so it does not follow MaskHost if
        /// MaskHost changes, unlike NotClose_MaskHost below, which interpolates MaskHost into
        /// "MaskHost_NoClose".
        /// </summary>
        public const string MaskHost_Pay = nameof(MaskHost_Pay);
        /// <summary>
        /// Evaluates to "TabHome".
        /// </summary>
        public const string TabHome = nameof(TabHome);

        /// <summary>
        /// 支付遮罩蒙版
        /// </summary>
        public const string MaskHost = nameof(MaskHost);

        /// <summary>
        /// 下载汉字库、更新包
        /// </summary>
        public const string DownData = nameof(DownData);

        /// <summary>
        /// 禁止关闭的遮罩蒙版
        /// </summary>
        public const string NotClose_MaskHost = $"{MaskHost}_NoClose";
        /// <summary>
        /// 零售首页支付结果
        /// </summary>
        public const string Retail_Pay = nameof(Retail_Pay);

        /// <summary>
        /// 键盘
        /// </summary>
        public const string Keyboard = nameof(Keyboard);

        /// <summary>
        /// 消息区
        /// </summary>
        public const string MessageRegion = nameof(MessageRegion);
        /// <summary>
        /// 离线通知区
        /// </summary>
        public const string OfflineNotice = nameof(OfflineNotice);

        /// <summary>
        /// 生鲜区购物车
        /// </summary>
        public const string FreshWeight_ShoppingCartRegion = nameof(FreshWeight_ShoppingCartRegion);

        /// <summary>
        /// 生鲜区已选商品区域
        /// </summary>
        public const string FreshWeight_SelectGoods = nameof(FreshWeight_SelectGoods);

        /// <summary>
        /// 生鲜区更多操作-页面区域
        /// </summary>
        public const string FreshWeight_MorePay = nameof(FreshWeight_MorePay);

        /// <summary>
        /// 生鲜区更多操作-弹出区域
        /// </summary>
        public const string FreshWeight_MorePay_Right = nameof(FreshWeight_MorePay_Right);

        /// <summary>
        /// Evaluates to "Retail_MorePay_Right", a separate key from FreshWeight_MorePay_Right just
        /// above it.
        /// </summary>
        public const string Retail_MorePay_Right = nameof(Retail_MorePay_Right);

        /// <summary>
        /// 参数设置右侧区域
        /// </summary>
        public const string SettingsRight = nameof(SettingsRight);

        /// <summary>
        /// 快速收银参数设置
        /// </summary>
        public const string CashierSettingsRight = nameof(CashierSettingsRight);

        /// <summary>
        /// 商品管理模块 - 详情区
        /// </summary>
        public const string ProductDetail = nameof(ProductDetail);

        /// <summary>
        /// 库存相关
        /// </summary>
        public const string Stock = nameof(Stock);

        /// <summary>
        /// 查看记录详情
        /// </summary>
        public const string RecordsDetail = nameof(RecordsDetail);

        /// <summary>
        /// 商品装箱区
        /// </summary>
        public const string ProductPackMainRegion = nameof(ProductPackMainRegion);

        /// <summary>
        /// 标签打印区
        /// </summary>
        public const string LabelTemplate = nameof(LabelTemplate);

        /// <summary>
        /// 收银修改区
        /// </summary>
        public const string DataDetailList = nameof(DataDetailList);

        #region 键盘

        /// <summary>
        /// 扫呗 页面/登录 波克键盘
        /// </summary>
        public const string MivedorKeyBoardRegion = nameof(MivedorKeyBoardRegion);

        /// <summary>
        /// 扫呗登录页面波克键盘
        /// </summary>
        public const string LoginMivedorKeyBoardRegion = nameof(LoginMivedorKeyBoardRegion);

        /// <summary>
        /// 扫呗 (纠错页面-调整订单)
        /// </summary>
        public const string ErrorOrder_KeyBoardRegion = nameof(ErrorOrder_KeyBoardRegion);

        /// <summary>
        /// 新增供应商键盘区
        /// </summary>
        public const string AddSupplier_KeyBoardRegion = nameof(AddSupplier_KeyBoardRegion);


        /// <summary>
        /// 盘点添加商品
        /// </summary>
        public const string SelectProduct_KeyBoardRegion = nameof(SelectProduct_KeyBoardRegion);

        /// <summary>
        /// 库存 (快速收银修改)
        /// </summary>
        public const string ClassicalUpdate_KeyBoardRegion = nameof(ClassicalUpdate_KeyBoardRegion);

        /// <summary>
        /// 收银下单(扫码键盘区)
        /// </summary>
        public const string SelectGoods_KeyBoardRegion = nameof(SelectGoods_KeyBoardRegion);

        /// <summary>
        /// AI账号激活
        /// </summary>
        public const string AIActivation_KeyBoardRegion = nameof(AIActivation_KeyBoardRegion);

        /// <summary>
        /// 套餐数量键盘
        /// </summary>
        public const string Combine_KeyBoardRegion = nameof(Combine_KeyBoardRegion);
        #endregion
    }
}
