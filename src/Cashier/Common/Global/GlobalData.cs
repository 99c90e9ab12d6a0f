using Cashier.Common.Enums;
using Cashier.Common.Model;
using Infrastructure.Enums;

namespace Cashier.Common.Global;

/// <summary>
/// Process-wide runtime state: network, app channel, pay modes, display switches and the clock
/// kept from the last time sync.
/// </summary>
public class GlobalData
{
    public static GlobalData Instance { get; } = new GlobalData();

    /// <summary>
    /// 在线模式（设置中未开启离线模式）
    /// </summary>
    public bool IsOnline { get; set; } = true;

    /// <summary>
    /// 最近一次网络检测是否连通
    /// </summary>
    public bool IsInternetConnected { get; set; } = true;

    /// <summary>
    /// 用户正在手动检测网络
    /// </summary>
    public bool IsUserCheckingNet { get; set; }

    /// <summary>
    /// 当前应用渠道
    /// </summary>
    public AppChannelType CurAppType { get; set; }

    /// <summary>
    /// 应用名称
    /// </summary>
    public string AppName { get; set; }

    /// <summary>
    /// 选择的语言代码
    /// </summary>
    public string SelectedLangCode { get; set; }

    /// <summary>
    /// 当前登录用户，同 Global.UserInfo
    /// </summary>
    public UserInfo UserInfo => Global.UserInfo;

    /// <summary>
    /// 校园支付方式
    /// </summary>
    public EduPayType CurEduPayType { get; set; }

    /// <summary>
    /// 全部支付方式
    /// </summary>
    public List<SymeDorPayMode> AllPayMasterList { get; set; } = new List<SymeDorPayMode>();

    /// <summary>
    /// 门店开启了备用金录入
    /// </summary>
    public bool IsAmountOfImprest { get; set; }

    /// <summary>
    /// 门店配置
    /// </summary>
    public ServerSetting serverSetting { get; set; }

    /// <summary>
    /// 允许查询支付状态
    /// </summary>
    public bool CanQuerStatus { get; set; } = true;

    /// <summary>
    /// 已开通的功能（服务市场）
    /// </summary>
    public static List<FunctionCodeInfo> FunctionCodeInfoList { get; set; }

    /// <summary>
    /// 订单来源列表（JSON）
    /// </summary>
    public static string OrderSourceList { get; set; }

    public static bool IsSendSmsMember { get; set; }

    public static bool IsShowSendUserText { get; set; }

    public static bool IsShowVoucherFullPayBtn { get; set; }

    public static bool IsOpenVipLoginAndPay { get; set; }

    public static bool IsShowServiceMarkExipre { get; set; }

    /// <summary>
    /// 开钱箱方式
    /// </summary>
    public static int OpenCashBoxType { get; set; }

    /// <summary>
    /// 对时后的起点时间
    /// </summary>
    public static DateTime CheckStartDateTime { get; set; }

    /// <summary>
    /// 对时时的 Environment.TickCount；0 表示未对时
    /// </summary>
    public static int CheckStartTickCount { get; set; }

    /// <summary>
    /// 最近一次累计时的 Environment.TickCount
    /// </summary>
    public static int LastSyncTickCount { get; set; }

    /// <summary>
    /// 对时后累计经过的毫秒数
    /// </summary>
    public static ulong TotalAccumulatedMs { get; set; }
}
