/*
 * Central store of application-wide values: numeric limits, navigation-context keys, MQTT message
 * type codes, data file paths, colors and display strings. Most members are const and are copied
 * into calling code at compile time. The static fields are set once, when the type is first used,
 * and some of them read global application state or localized strings at that moment. Static
 * members that are not readonly or const can be reassigned by any code.
 */
using Cashier.Common.Global;
using System;
using static Shared.Language.Strings.Strings;
using Infrastructure.Enums;
using System.IO;
using Shared.Language.Helper;

namespace Cashier.Common.Share
{
    public class Consts
    {
        #region 营销标签相关
        public const int MinPromotionLabelType = 20;
        #endregion
        #region 更新作业相关
        /// <summary>
        /// Resolved once under the application base directory, giving
        /// &lt;base&gt;\Downloads\Common\ProvincesMunicipalities.csv.
        /// </summary>
        public static readonly string CityAreaLocal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Downloads","Common","ProvincesMunicipalities.csv");
        /// <summary>
        /// 促销日志名称
        /// </summary>
        public const string PromotionLogName = "Promotion";
        #endregion
        public const string IsPreLoad = "IsPreLoad";
        public const int ITEM_SPACING = 4; //动作项横向之间的距离
        public const string CheckOutOpType = "结账";
        public const string HangOrderOpType = "挂单";
        /// <summary>
        /// 顾客不想要了
        /// </summary>
        public const string CustomerDeclined = "顾客不想要了";
        public const string AllId = "0";
        public const int CustomPayHotKeyBusinessType = 199;

        /// <summary>
        /// Evaluated once, at type initialization, from the app type in effect at that moment:
        /// Staff gives 133, any other type gives 136. Changing the app type later does not update
        /// it unless it is reassigned.
        /// </summary>
        public static int LoginVersion = Cashier.Common.Global.GlobalData.Instance.CurAppType == AppChannelType.Staff ? 133 : 136;
        /// <summary>
        /// Copies the localized string available at type initialization. A later language switch
        /// does not change it.
        /// </summary>
        public static string OfflineBanPayType = RefundViewToast1;

        /// <summary>
        /// 默认批次号
        /// </summary>
        public static string BatchSelectedDefult => LocalizationHelper.GetStringByValue("先进先出", "zh-CN");
        /// <summary>
        /// Together with MainHeight this gives a 1366 × 768 layout size; DesignedScreenHeight below
        /// uses the same 768.
        /// </summary>
        public const double MainWidth = 1366d;
        public const double MainHeight = 768d;
        /// <summary>
        /// -1 marks "no value" here, and NoPaging and NoneSelectedIndex use the same sentinel.
        /// </summary>
        public const int NoneInt = -1;
        public const int NoPaging = -1;
        public const int FastAddProductCodeLength = 13;
        public const string MeaninglessShow = "-";
        public const string InvMeaningNoData = "--";
        /// <summary>
        /// int.MaxValue works as a page size that is never reached.
        /// </summary>
        public const int UnlimitPageSize = int.MaxValue;
        /// <summary>
        /// 售价的最大值(单价最大值和总价最大值)
        /// </summary>
        public static decimal PriceMax => 999999.99M;
        /// <summary>
        /// 数量最大值
        /// </summary>
        public static int QuantityMax => 999999;
        /// <summary>
        /// 9999.999 is a different limit from MaxQuantity (99999.999) below; check which one a
        /// caller uses before changing either.
        /// </summary>
        public static decimal QuantityDecimalMax => 9999.999M;
        /// <summary>
        /// 热销品类的id
        /// </summary>
        public const string HotSaleCategoryId = "-1";
        /// <summary>
        /// Barcode values are strings, so they are compared as text.
        /// </summary>
        public const string NoneProductBarcode = "999999";
        public const string NoneProductWeightBarcode = "999998";
        public const string ShoppingBagCode = "666666"; //包装袋
        public const string UnknownPayType = "商家确认收款";
        public static string ProductBarCode = "ProductBarCode";


        public const string ErrorBarcodeMsg = "请引导顾客出示正确的付款码";
        public const string OrderRefreshing = "订单刷新中,请稍后再试";
        /// <summary>
        /// Captured from the localized resource at type initialization, like OfflineBanPayType.
        /// </summary>
        public static string ErrorTipMessage = 离线订单结算提示;//离线订单结算如有误，以服务器数据为准！
        /// <summary>
        /// Eight asterisks for display only.
        /// </summary>
        public const string DefultPassword = "********";
        public const string WeightUnstable = "重量不稳定";

        public const int FristCategoryHeight = 48;
        #region 生鲜机相关常量
        /// <summary>
        /// The status codes "01", "02" and "200" are strings here, while SuccessCode below is the
        /// int 200.
        /// </summary>
        public const string Success = "01";
        public const string Fail = "02";
        public const string CodeSuccess = "200";
        public const string AuthCodeMessage = "验证码错误";
        #endregion
        #region 金额弹窗埋点相关常量
        public const string ClickPayOpenCashBox = "点击支付方式弹出";
        public const string ConfirmOpenCashBox = "确认收款弹出";
        #endregion
        #region navigationcontext扩展参数key

        /// <summary>
        /// With nameof, the value is the identifier itself, so renaming the constant also changes
        /// the key string; that breaks any place that uses the literal text instead of the
        /// constant.
        /// </summary>
        public const string FreshWeightReceivableMoney = nameof(FreshWeightReceivableMoney);
        /// <summary>
        /// These keys are literals, so renaming the constant leaves the key value unchanged.
        /// </summary>
        public const string NavPayRequestInfo = "NavPayRequestInfo";
        public const string ScanPayContext = "ScanPayContext";
        public const string IsPay = "IsPay";
        public const string PayResult = nameof(PayResult);
        public const string PayFailMsg = nameof(PayFailMsg);
        public const string IsPrePayFail = nameof(IsPrePayFail);
        public const string ResultCode = nameof(ResultCode);

        public const string ChangePriceIni = nameof(ChangePriceIni);
        #endregion
        #region 会员信息
        public const string MemberInfo = nameof(MemberInfo);
        public const string IsMemberPay = nameof(IsMemberPay);
        public const string IsRegchargeMember = "IsRegchargeMember";
        public const string IsPointMember = nameof(IsPointMember);
        public const string MemberOriginal = nameof(MemberOriginal);
        #endregion

        #region 微信宝相关
        public const string MergePayItem = nameof(MergePayItem);
        public const string PayResultObj = nameof(PayResultObj);
        public const string MergePayContext = nameof(MergePayContext);
        #endregion

        /// <summary>
        /// The value "TakeStatus" differs from the member name, so search by value when tracing it.
        /// </summary>
        public static string OpenTake = "TakeStatus";

        #region 第三方聚合支付相关
        public const double NormalBannerGridWidth = 480;
        public const double MaxPayBannerGridWidth = 580;
        #endregion
        #region 商品标签相关
        public const string IsMember = nameof(IsMember);
        public const string CommodityPriceTags = nameof(CommodityPriceTags);
        public const string BrandLabel = nameof(BrandLabel);
        public const string PrepackagedLabel = nameof(PrepackagedLabel);
        public const string IsLoadHotShell = nameof(IsLoadHotShell);
        #endregion
        /// <summary>
        /// Both stay null until some code assigns them.
        /// </summary>
        public static string Api;
        public static string StatisticsAddress;
        public const int DesignedScreenHeight = 768;

        /// <summary>
        /// 斜杠
        /// </summary>
        public const string BACKSLASH = @"\";
        public const string Comma = ",";
        public const string Dot = ".";
        public const string Asterisk = "*";
        public const int SuccessCode = 200;
        /// <summary>
        /// EnabledString and YesValueString share the value "1", and NoValueString is "0".
        /// </summary>
        public const int YesValue = 1;
        public const string YesValueString = "1";
        public const int NoValue = 0;
        public const string NoValueString = "0";
        public const string EnabledString = "1";
        public const string NoneString = "None";
        public const int NoneSelectedIndex = -1;
        public const decimal NoneDecimal = -1;
        /// <summary>
        /// 08:00 local on 1970-01-01 equals the Unix epoch only where local time is UTC+8. For
        /// example, adding 1,000 seconds gives 08:16:40 local.
        /// </summary>
        public static readonly DateTime UnixTimestampStartLocal = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Local);
        /// <summary>
        /// Midnight with Kind Unspecified, eight hours before UnixTimestampStartLocal.
        /// </summary>
        public static readonly DateTime NullDateTime = new DateTime(1970, 1, 1);
        /// <summary>
        /// 新品的提示
        /// </summary>
        public const string NewProductTip = "新品";
        /// <summary>
        /// 默认商品图片
        /// </summary>
        public const string DefaultProductImagePack = "pack://application:,,,/Cashier;component/Images/Goods/pIcon.png";
        /// <summary>
        /// 最大订单金额整数位
        /// </summary>
        public const int MaxOrderAmountInt = 100000000;
        /// <summary>
        /// 最大支付金额
        /// </summary>
        public const decimal MaxOrderAmount = MaxOrderAmountInt - (decimal)0.01;
        /// <summary>
        /// 最大订单金额整数位
        /// </summary>
        public const long MaxOrderAmountLong = 100000000;
        /// <summary>
        /// 一天最大的时间
        /// </summary>
        public static readonly TimeSpan OneDayTimeSpan = new TimeSpan(23, 59, 59);

        /// <summary>
        /// Three decimal places for quantities, matching MaxQuantity 99999.999.
        /// </summary>
        public const decimal MinQuantity = 0.001M;
        public const decimal MaxQuantity = 99999.999M;
        /// <summary>
        /// The same value as PriceMax (999999.99).
        /// </summary>
        public const decimal MaxPrice = 999999.99M;

        #region 会员权益
        public const int MaxQuantityIntValue = 10000000;
        /// <summary>
        /// MaxPriceInt and MaxPriceLong (1,000,000) are one above the integer part of MaxPrice.
        /// </summary>
        public const int MaxPriceInt = 1000000;
        public const long MaxPriceLong = 1000000;
        /// <summary>
        /// Copies the localized currency symbol once, at type initialization.
        /// </summary>
        public static string RMBSign = LocalCurrencySymbol;
        /// <summary>
        /// MaxOrderAmount is 100000000 − 0.01 = 99999999.99. The message is built once, formatted
        /// with the culture current at that time.
        /// </summary>
        public static readonly string PayAmountExceeded = $"付款金额过大，最大允许的金额为：{MaxOrderAmount}（9999万...）";
        #endregion

        /// <summary>
        /// 门店管理端
        /// </summary>
        public const string ManagementName = "商户后台";
        /// <summary>
        /// 包含
        /// </summary>
        public const string IncludedSign = "0";
        /// <summary>
        /// 不包含
        /// </summary>
        public const string ExcludedSign = "1";
        /// <summary>
        /// 不限
        /// </summary>
        public const int ForAll = 0;
        /// <summary>
        /// 不限
        /// </summary>
        public const string ComboxForAll = "-1";
        /// <summary>
        /// 最大的整数位数值，最大为万
        /// </summary>
        public const int MaxIntPartValue = 10000;
        #region Colors
        /// <summary>
        /// 柱子表格等选中颜色
        /// </summary>
        public const string FocusColorStr = "#275AFF";
        public const string UnfocusColorStr = "#D0D9E8";
        /// <summary>
        /// ARGB hex: "#70000000" is black at alpha 0x70, and "#00000000" is fully transparent.
        /// </summary>
        public const string MaskColorStr = "#70000000";
        public const string TransColorStr = "#00000000";
        #endregion
        /// <summary>
        /// A static field rather than const, and it sits outside the MQTT region below, so it can
        /// be reassigned at runtime.
        /// </summary>
        public static string MqttPromotionUpdate = "610";//促销数据更新
        #region 文件下载相关
        /// <summary>
        /// 升级脚本
        /// </summary>
        public const string UpgradeSqlPath = @"data\upgrade";
        /// <summary>
        /// 备份
        /// </summary>
        public const string BackupPath = @"data\backup";
        /// <summary>
        /// 初始化脚本
        /// </summary>
        public const string InitSqlFilePath = @"data\init\pos_init.sql";




        #endregion
        #region Mqtt接收相关推送方式
        /// <summary>
        /// 商品信息更新
        /// </summary>
        public const string MqttProductUpdate = "1";
        /// <summary>
        /// 活动更新
        /// </summary>
        public const string MqttActiveUpdate = "2";
        /// <summary>
        /// 门店库存更新
        /// </summary>
        public const string MqttStockUpdate = "3";
        /// <summary>
        /// 电子秤商品更新
        /// </summary>
        public const string MqttBarcodeScale = "4";
        /// <summary>
        /// 广告信息
        /// </summary>
        public const string MqttAdNotice = "5";
        /// <summary>
        /// 省平台订单用户回执
        /// </summary>
        public const string MqttThridOrder = "100";
        /// <summary>
        /// 第三方订单备货
        /// </summary>
        public const string MqttThridStockUp = "101";
        /// <summary>
        /// 第三方订单备货完成
        /// </summary>
        public const string MqttThridStockComplete = "102";
        /// <summary>
        /// 第三方订单配送中
        /// </summary>
        public const string MqttThridDelivery = "103";
        /// <summary>
        /// 第三方订单配送完成
        /// </summary>
        public const string MqttThridDeliveryComplete = "104";
        public const string MqttAfterSalesNotice = "105";
        /// <summary>
        /// 售后
        /// </summary>
        public const string MqttAfterSalesCancelNotice = "106";
        /// <summary>
        /// 第三方退款
        /// </summary>
        public const string MqttThridRefund = "107";
        /// <summary>
        /// 消费者端退款
        /// </summary>
        public const string MqttInstoreRefund = "108";
        /// <summary>
        /// 共享员
        /// </summary>
        public const string MqttSharePay = "109";
        /// <summary>
        /// 共享员待付款单数
        /// </summary>
        public const string MqttNoPayOrderNum = "110";
        /// <summary>
        /// 催单
        /// </summary>
        public const string MqttFixOrder = "111";
        /// <summary>
        /// 推送支付
        /// </summary>
        public const string MqttPushQrPayCode = "602";
        /// <summary>
        /// 会员权益开关
        /// </summary>
        public const string MqttMemberPermission = "603";
        /// <summary>
        /// 小票模板
        /// </summary>
        public const string MqttPrintTemplate = "701";
        #endregion




        #region Init配置文件相关
        /// <summary>
        /// The same section name ScannerInputDetector writes as a literal "Performance".
        /// </summary>
        public const string IniPerformanceSection = "Performance";
        #endregion

        #region 操作符
        /// <summary>
        /// 当天不再提醒的本地缓存的key
        /// </summary>
        public const string TakeExpireDayNoRemind = "DayNoRemind";

        /// <summary>
        /// 不再提醒的本地缓存的key
        /// </summary>
        public const string TakeExpireNoRemind = "NoRemind";
        /// <summary>
        /// 内部导航事件参数
        /// </summary>
        public const string InternalNavigate = "InternalNavigate";

        public const string ShowPopop = "ShowPopop";

        #endregion
    }
}
