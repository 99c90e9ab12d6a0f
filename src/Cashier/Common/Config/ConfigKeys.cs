/*
 * Holds the string keys under which the cashier reads and writes its settings, grouped into
 * regions. Keys in the first region use mostly PascalCase literals. The system settings region
 * uses mostly snake_case literals. GetStoreKey adds a store id to any key so one store's value is
 * kept apart from another's. The nested Debug class repeats the literals that
 * ApplicationConfig.Debug reads through ConfigUtils. The constant names and their string values do
 * not always match, so anything that stores or looks up a setting depends only on the string
 * value.
 */
using System;

namespace Cashier.Common.Config
{
    /// <summary>
    /// Every member is a public const, so the compiler copies its value into each place that uses
    /// it. Code built against an older value keeps that value until it is rebuilt. If a value is
    /// changed, anything already saved under the old string can no longer be found by the new key.
    /// </summary>
    public static class ConfigKeys
    {
        /// <summary>
        /// 分隔符
        /// </summary>
        public const string Separator = ":";

        #region 持久化本地数据库设置键
        /// <summary>
        /// Keys in this region name settings that are saved locally, so each value is both the
        /// stored name and the lookup name and must stay the same from one release to the next.
        /// </summary>
        public const string SchoolPayOpen = "SchoolPayOpen";
        public const string SchoolPayIndex = "SchoolPayIndex";
        public const string SchoolPaySerial = "SchoolPaySerial";
        public const string LoginShowMemberRight = "LoginShowMemberRight";
        public const string CommonMenus = "CommonMenus";
        public const string ShoppingCartSearchHistory = "ShoppingCartSearchHistory";
        /// <summary>
        /// The stored literal is "secondCategoryShow". Any code that reads or writes this setting
        /// by a literal rather than through the constant has to use that exact string.
        /// </summary>
        public const string SecondCategoryHide = "secondCategoryShow";
        public const string LastLoginInfo = "LastLoginInfo";
        public const string IsLoginOut = "IsLoginOut";
        public const string ActiveStatus = "ActiveStatus";
        public const string IsPrintTicket = "IsPrintTicket";
        public const string IsTempGoodsWeight = "IsTempGoodsWeight";
        public const string IsPrintShiftGoods ="IsPrintShiftGoods";
        public const string IsPrintShiftGoodsCategory = "IsPrintShiftGoodsCategory";
        public const string AutoShitIds = "AutoShitIds";
        public const string GuidePages = "GuidePages";
        public const string ShowShortcutKey = "ShowShortcutKey";
        public const string BussToken = "BussToken";
        public const string FcToken = "FcToken";
        public const string RememberAccount = "RememberAccount";
        public const string LastRunVersion = "LastRunVersion";
        /// <summary>
        /// Its value, "BusinessAddress", is the same literal that ApplicationConfig.GetBusinessUrl
        /// reads. When that entry is empty, GetBusinessUrl builds the address from the logged-in
        /// user's apiUrl instead.
        /// </summary>
        public const string Api = "BusinessAddress";
        public const string StatisticsAddress = "StatisticsAddress";
        /// <summary>
        /// ApplicationConfig reads "IsHttp" by literal. Only the value "1" makes it replace "https"
        /// with "http": for the login address always, and for the business address only when that
        /// address contains "uat" in any letter case.
        /// </summary>
        public const string IsHttp = "IsHttp";
        public const string DisableNetChecker = "DisableNetChecker";
        public const string ActiveMode = "ActiveMode";
        public const string CustomizePay = "CustomizePay";
        public const string ProductShow = "productShow";
        public const string UsingLabelPrinter = "UsingLabelPrinter";
        /// <summary>
        /// This literal is snake_case, unlike its neighbours, so the stored name is "using_scale"
        /// and not "UsingScale".
        /// </summary>
        public const string UsingScale = "using_scale";
        public const string PayParament = "payParament";
        public const string CardReaderBrand = "CardReaderBrand";
        public const string AiSetting = "AiSetting"; 
        public const string AIRecognitionSetting = "AIRecognitionSetting";
        public const string CameraSetting = "CameraSetting";
        public const string SelectImg = "SelectImg";
        public const string CardMedia = "CardMedia";
        public const string HangOrder = "HangOrder";
        public const string ElecPriceTag = "ElecPriceTag";
        /// <summary>
        /// The stored name is "AutoWeighing", which shares no text with the constant's name.
        /// Searching for the stored string will not find this constant by its name.
        /// </summary>
        public const string BarcodeScaleSetting = "AutoWeighing";

        /// <summary>
        /// The stored literal is "usingPriters", and lookups must match it character for character.
        /// </summary>
        public const string UsingPrinters="usingPriters";
        public const string HotSales = "hotProduct";
        public const string OSD = "OSD"; 
        /// <summary>
        /// 是否为oem 版本
        /// </summary>
        public const string IsOem = "IsOem"; 
        /// <summary>
        /// 小票模板
        /// </summary>
        public const string TicketTeplate = "TicketTeplate";
        /// <summary>
        /// 外设同步值前缀
        /// </summary>
        public const string OutwardProductSyncPrefix = "OutwardProductSync";
        /// <summary>
        /// 电子价签同步值前缀
        /// </summary>
        public const string PriceTagSyncPointPrefix = "PriceTag";
        /// <summary>
        /// 条码秤同步值前缀
        /// </summary>
        public const string BarcodeScaleSyncPointPrefix = "BarcodeScale";
        /// <summary>
        /// 云支付设备注册
        /// </summary>
        public const string PayDeviceRegister = "PayDeviceRegister";
        /// <summary>
        /// 云支付设备注册参数
        /// </summary>
        public const string PayDeviceNumberRegister = "PayDeviceNumberRegister";
        /// <summary>
        /// 上次地理位置
        /// </summary>
        public const string LastGeoInfo = "LastGeoInfo";
        /// <summary>
        /// 图文模式
        /// </summary>
        public const string IsPictureMode = "IsPictureMode";
        /// <summary>
        /// 收到新消息语音提醒
        /// </summary>
        public const string NewMsgVoiceReminder = "NewMsgVoiceReminder";
        /// <summary>
        /// 收到新消息弹窗提醒
        /// </summary>
        public const string NewMsgDialogReminder = "NewMsgDialogReminder";

        
        /// <summary>
        /// 是否可以使用快捷键
        /// </summary>
        public const string IsEnableShortcutKeys = "IsEnableShortcutKeys";
        /// <summary>
        /// 手牌模式 开启快捷键提示
        /// </summary>
        public const string IsEnableOperatorTip = "IsEnableOperatorTip";  
        /// <summary>
        /// 设置正餐 - 功能区排序
        /// </summary>
        public const string OperationSort = "OperationSort";
        /// <summary>
        /// 设置服务 - 功能区排序
        /// </summary>
        public const string OperationSort_Fw = "OperationSort_Fw";
        /// <summary>
        /// 设置自动接单选项
        /// </summary>
        public const string IsAutoAcceptOrderPrint = "IsAutoAcceptOrderPrint";
        /// <summary>
        /// 设置自动打印选项
        /// </summary>
        public const string IsAutoPrintPaymentCode = "IsAutoPrintPaymentCode";
       
        /// <summary>
        /// 自动打印分享付款码
        /// </summary>
        public const string IsAutoPrintSharePay = "IsAutoPrintSharePay";
       
        /// <summary>
        /// 小懒浮窗开关
        /// </summary>
        public const string IsDraveRioFloatingEntryEnabled= "IsDraveRioFloatingEntryEnabled ";
       
        /// <summary>
        /// LanguageSettting and LastLanguage are separate keys, so the chosen language setting and
        /// the last language used are stored independently.
        /// </summary>
        public const string LanguageSettting = "LanguageSettting";
        public const string LastLanguage = "LastLanguage";

        #endregion

        #region 系统设置项
        /// <summary>
        /// Keys in this region mostly use snake_case, unlike the first region's PascalCase. A key
        /// placed in the wrong region still works, because only the string value is used for
        /// lookup.
        /// </summary>
        public const string StoreCategoryChecked = "categoryChecked";
        /// <summary>
        /// The stored name is "blind_person", which shares no text with the constant's name.
        /// Searching for the stored string will not find this constant by its name.
        /// </summary>
        public const string ShiftBlackBoxMode = "blind_person";
        public const string ShiftImprest = "amount_of_imprest";


        /// <summary>
        /// These two keys sit next to each other and govern prompts on exit: one for shift handover
        /// and one for pending orders, as their literals show.
        /// </summary>
        public const string ShiftOnExit = "exit_program_prompt_handover";
        public const string NotAllowExitHaningOrders = "exit_program_prompt_pending_order";
        public const string AllowQuickPay = "scan_code_quick_payment";

        /// <summary>
        /// Three related keys follow, each with an "after_discount_" literal. Their suffixes are
        /// alone, total and vip_price.
        /// </summary>
        public const string AllowSingleDiscountAfterPromotion = "after_discount_alone";
        public const string AllowWholeDiscountAfterPromotion = "after_discount_total";
        public const string AllowDiscountAfterMemberPromotion = "after_discount_vip_price";
        public const string NewProductDays = "product_base_newProduct";
        /// <summary>
        /// The four reason keys (gift, return, points adjustment and mall return) each have their
        /// own literal. PointAdjustReason starts with a capital R, and a lookup that is
        /// case-sensitive would treat it as a different key.
        /// </summary>
        public const string GiftReason = "reasons_for_gift";
        public const string ReturnReason = "reasons_for_return";
        public const string PointAdjustReason = "Reasons_for_points_adjustment";
        public const string MallRejectReason = "mall_reasons_for_return";
        public const string AllowAddProductOnSale = "pos_quickly_build_sale";
        /// <summary>
        /// The stored name is "ExchangeStored", which shares no text with the constant's name.
        /// </summary>
        public const string PointAmountExchange = "ExchangeStored";
        /// <summary>
        /// The switch and value keys form a pair, and the member names are the same as their
        /// literals. The value key presumably goes with the switch key.
        /// </summary>
        public const string enable_card_free_of_secrecy_switch = "enable_card_free_of_secrecy_switch";
        public const string enable_card_free_of_secrecy_value = "enable_card_free_of_secrecy_value";
        /// <summary>
        /// Any code that uses this constant gets a compiler warning with the attached message. The
        /// literal itself is unchanged, so values already stored under "quick_cash_enter" can still
        /// be read.
        /// </summary>
        [Obsolete("弃用，不需要开关")]
        public const string quick_cash_enter = "quick_cash_enter";
        /// <summary>
        /// The expend and deposit keys for the change wallet are kept as two separate keys.
        /// </summary>
        public const string change_wallet_expend = "change_wallet_expend";
        public const string change_wallet_deposit = "change_wallet_deposit";
        public const string BarcodeScale = "barcode_scale";
        public const string SwipingCardPay = "swiping_card_pay";
        /// <summary>
        /// The stored name is "payModel", which shares no text with the constant's name
        /// OnlinePayConfig.
        /// </summary>
        public const string OnlinePayConfig = "payModel";
        public const string SaleProductSortType = "sale_product_sort_type";
        public const string OemInfo = "OemInfo";
        public const string PermissonCardEnabled = "permissonCard";
        public const string SearchLibraryOnProdcutAdding = "product_base_productAdd";
        /// <summary>
        /// AmountTailTrimType and AmountTailTrimOnlyCash are stored as "automatic_erase_type" and
        /// "automatic_erase_cash", a naming that differs from the constant names.
        /// </summary>
        public const string AmountTailTrimType = "automatic_erase_type";
        public const string AmountTailTrimOnlyCash = "automatic_erase_cash";
        public const string CourierCompany = "courier_services_company";
        public const string ShiftNotShowCashAmount = "shift_handover_show_cash_amount";

        public const string SaleAccumulation = "pos_sale_quantity_accumulation";
        public const string HideMemberInfo= "reception_hide_member_info";
        /// <summary>
        /// 会员信息可为空
        /// </summary>
        public const string CanMemberInfo="member_info_can_be_null";

        /// <summary>
        /// 收银小票配置
        /// </summary>

        public const string CloudSaleReceiptSetting= "sale_receipt_setting";

        /// <summary>
        /// 次卡允许设置实际售价为正常价的金额
        /// </summary>
        public const string IsNormalPriceAmountEnabled = "is_normal_price_amount_enabled";

        /// <summary>
        /// The member name and its snake_case literal match word for word, so this key can be found
        /// in stored data by its name.
        /// </summary>
        public const string ForbidShiftOnPayPending = "forbid_shift_on_pay_pending";

        /// <summary>
        /// 进货单转商品需盘点
        /// </summary>
        public const string MustPurchaseReceiptWarehousing ="must_purchase_receipt_warehousing";
        /// <summary>
        /// 进价量购进转商品需盘点
        /// </summary>
        public const string MustPurchaseReceiptWarehousingQuantity = "must_purchase_receipt_warehousing_quantity";
        /// <summary>
        /// 进价、售价、批发价变化转商品需盘点
        /// </summary>
        public const string MustPurchaseReceiptWarehousingPrice = "must_purchase_receipt_warehousing_price";
        /// <summary>
        /// 进货单显示产生退货单
        /// </summary>
        public const string PressPurchaseReceiptOrderReturn = "press_purchase_receipt_order_return";
        /// <summary>
        /// 进价、售价、批发价变化显示产生退货单
        /// </summary>
        public const string PressPurchaseReceiptOrderReturnPrice = "press_purchase_receipt_order_return_price";
        /// <summary>
        /// 进价量购进显示产生退货单
        /// </summary>
        public const string PresspurChaseReceiptOrderReturnQuantity = "press_purchase_receipt_order_return_quantity";
        /// <summary>
        /// 商品效期无设置
        /// </summary>
        public const string ProductShelfLifeGtZeroTips = "product_shelf_life_gt_zero_tips";
        /// <summary>
        /// 进价、售价、批发价变化转退差价单
        /// </summary>
        public const string PurchaseReceiptAuditCreateAdjustPrice = "purchase_receipt_audit_create_adjust_price";
        /// <summary>
        /// 进价量购进指定供应商
        /// </summary>
        public const string PurchaseAppointSpplier = "purchase_appoint_spplier";
        /// <summary>
        /// 强制按支付比例分配
        /// </summary>
        public const string ForceBalancePayAccountsProportional = "force_balance_pay_accounts_proportional";
        /// <summary>
        /// 强制按支付比例分配(金额/百分比)
        /// </summary>
        public const string ForceBalancePayAccountsProportionalValue = "force_balance_pay_accounts_proportional_value";
        /// <summary>
        /// 智能识别 AI
        /// </summary>
        public const string AiActiveCode = "AiActiveCode";
        /// <summary>
        /// 拣货-是否允许编辑拣货数量
        /// </summary>
        public const string IsPickingQuantity = "picking_quantity";
        /// <summary>
        /// Unlike IsPickingQuantity just above, this one has no doc comment. Its stored name is
        /// "picking_stock_quantity".
        /// </summary>
        public const string IsPickingStockQuantity = "picking_stock_quantity";
        /// <summary>
        /// 窗口样式
        /// </summary>
        public const string IsOpenWindowStyle = "IsOpenWindowStyle";
        #endregion

        #region 会员功能开关
        /// <summary>
        /// 会员开关
        /// </summary>
        public const string MemberOpenSwitch = "MemberOpenSwitch";
        #endregion

        #region 云购物券同步返回的参数配置
        /// <summary>
        /// 是否含会员兑换券
        /// </summary>
        public const string IsIncluded = "IsIncluded";
        #endregion

        #region 端外配置参数设置
        /// <summary>
        /// Oem参数设置
        /// </summary>
        public const string OemConfig = "OemConfig";
        #endregion

        /// <summary>
        /// 供应商
        /// </summary>
        public const string SupplierList = "SupplierList";
        /// <summary>
        /// 短信推送
        /// </summary>
        public const string IsSendSmsMember = "IsSendSmsMember";

        /// <summary>
        /// 订单来源商户列表
        /// </summary>
        public const string OrderSourceList = "OrderSourceList";

        /// <summary>
        /// 会员收银会员登录能否使用折扣方式支付
        /// </summary>
        public const string IsOpenVipLoginAndPay = "IsOpenVipLoginAndPay";


    
        /// <summary>
        /// Puts the key first and appends "_storeId:" and the id. For example, GetStoreKey(12,
        /// "HangOrder") gives "HangOrder_storeId:12". The id is formatted with the current
        /// culture's default long formatting. Ids 12 and 120 give different keys, because the id is
        /// the last part of the string.
        /// </summary>
        public static string GetStoreKey(long storeId, string key) => $"{key}_storeId:{storeId}";

        /// <summary>
        /// These literals must match the ones that ApplicationConfig.Debug reads, and they do for
        /// the shared entries. Most of them start with "debug:". IsPrintSql, BreakDataEncryption
        /// and IsBreakActive do not, so they are top-level keys. IsBreakActive's value is
        /// "BreakActive", which is the literal that ApplicationConfig's BreakActive method reads.
        /// </summary>
        public static class Debug
        {
            // Debug:设置
            /// <summary>
            /// 是否开启Debug模式
            /// </summary>
            public const string Enabled = "debug:Enabled";
            /// <summary>
            /// 是否显示监控日志
            /// </summary>
            public const string ShowMonitorLog = "debug:ShowMonitorLog";
            /// <summary>
            /// 是否显示全屏
            /// </summary>
            public const string ShowFullScreen = "debug:FullScreen";
            /// <summary>
            /// 开启测试用数据更改
            /// </summary>
            public const string BreakDownData = "debug:BreakDownData";
            /// <summary>
            /// 开启使用http代理，不进行请求验证
            /// </summary>
            public const string AllowHttpProxy = "debug:AllowHttpProxy";
            /// <summary>
            /// 支付最大等待秒数 debug:PayMaxWaitTime==0使用服务端返回
            /// </summary>
            public const string PayMaxWaitTime = "debug:PayMaxWaitTime";
            /// <summary>
            /// 输出心跳日志
            /// </summary>
            public const string LogHeartBeat = "debug:LogHeartBeat";
            /// <summary>
            /// 将签到信息写到文件
            /// </summary>
            public const string PrintToFile = "debug:PrintToFile";
            /// <summary>
            /// 是否打印Sql
            /// </summary>
            public const string IsPrintSql = "IsPrintSql";
            /// <summary>
            /// 是否不加密通讯数据
            /// </summary>
            public const string BreakDataEncryption = "BreakDataEncryption";
            /// <summary>
            /// 是否需要激活
            /// </summary>
            public const string IsBreakActive = "BreakActive";
        }
    }
}
