using System.IO;
using System.Windows;
using Cashier.Common.Model;
using Cashier.Common.Model.Inventory;
using Cashier.Common.Model.Setting;
using Cashier.Model.Pay;
using Microsoft.Extensions.Configuration;
using Shared.Util.IO;

namespace Cashier.Common.Global;

/// <summary>
/// Process-wide state of the signed-in cashier: user, device, store, permissions, settings.
/// </summary>
public static class Global
{
    /// <summary>
    /// 本地数据目录（数据库在其下 data/db）
    /// </summary>
    public static string LocalAppDataPath { get; set; } = Path.Combine(PathUtil.ApplicationData(), "Cashier");

    /// <summary>
    /// 本地 ini 配置文件
    /// </summary>
    public static string LocalConfigPath { get; set; } = Path.Combine(LocalAppDataPath, "config.ini");

    /// <summary>
    /// appsettings 配置；为 null 时读取配置的地方使用默认值
    /// </summary>
    public static IConfiguration Configuration { get; set; }

    public static Window MainWindow { get; set; }

    /// <summary>
    /// 当前语言，如 "zh-CN"，随请求头 Language 发送
    /// </summary>
    public static string Language { get; set; } = "zh-CN";

    public static bool IsLogin { get; set; }

    public static UserInfo UserInfo { get; set; }

    public static DeviceInfo DeviceInfo { get; set; }

    public static BusinessPermissionDto CurBusinessPermission { get; set; }

    public static List<MenuVo> CurMenuAuths { get; set; }

    /// <summary>
    /// 商品权限设置
    /// </summary>
    public static ProductPermission ProductSetting { get; set; }

    /// <summary>
    /// 库存设置；未开启库存时为 null
    /// </summary>
    public static InventoryConfigDto InventoryCache { get; set; }

    public static bool IsActivation { get; set; }

    public static int ActivationStatus { get; set; }

    /// <summary>
    /// 设备有效期；未设置时为 DateTime.MinValue，即已过期
    /// </summary>
    public static DateTime DeviceExpireDate { get; set; }

    /// <summary>
    /// 当前班次号
    /// </summary>
    public static string ShiftNo { get; set; }

    public static string StoreAddress { get; set; }

    public static string StoreMobile { get; set; }

    /// <summary>
    /// 门店二维码码值
    /// </summary>
    public static string ShuffleCode { get; set; }

    /// <summary>
    /// 活动标签类型编号到名称
    /// </summary>
    public static Dictionary<string, string> LableTypes { get; set; } = new Dictionary<string, string>();

    public static bool MemberOpenSwitch { get; set; }

    public static bool LoginShowMemberRight { get; set; }

    public static bool IsAiEnabled { get; set; }

    /// <summary>
    /// 首次显示弹出提示，显示一次后置为 false
    /// </summary>
    public static bool FirstShowPopupEx { get; set; } = true;

    /// <summary>
    /// 播报音量 0-10
    /// </summary>
    public static int Volume { get; set; }

    public static bool IsOpenPrint { get; set; }

    public static bool IsDefaultPrintReceipt { get; set; }

    public static bool IsDefaultPrintReturn { get; set; }

    public static bool IsAutoPrintSharePay { get; set; }

    public static bool IsAutoPrintPaymentCode { get; set; }

    public static bool IsAutoAcceptOrder { get; set; }

    public static bool IsAutoAcceptOrderPrint { get; set; }

    public static bool IsAutoComplete { get; set; }

    /// <summary>
    /// 自动完成订单的时间
    /// </summary>
    public static int AutoCompleteTime { get; set; }

    /// <summary>
    /// 校园支付终端参数
    /// </summary>
    public static ObtarexTerminalParaResult SchoolTerminalPara { get; set; }

    /// <summary>
    /// 校园支付不传商品
    /// </summary>
    public static bool ObtarexNotTranGoods { get; set; }

    /// <summary>
    /// 当前语言为 langCode 时返回 specialText，否则返回 text
    /// </summary>
    public static string GetSpecialLanguage(string text, string specialText, string langCode)
    {
        return string.Equals(Language, langCode, StringComparison.OrdinalIgnoreCase) ? specialText : text;
    }
}
