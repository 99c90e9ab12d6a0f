/*
 * Static session values and input limits. Login-derived values are read on every access from
 * Global.UserInfo as LoginConfirmResultData. Display settings and the shift getter are settable,
 * and the weight caps follow the sale configuration's weigh unit. Only StoreId tolerates a missing
 * user, returning 0; Token, TenantId, TenantCode, UserName and posNo expect a logged-in
 * LoginConfirmResultData.
 */
using Cashier.Common.Model;
using Cashier.Infrastructure.Enums;
using Cashier.Infrastructure.Model;
using PropertyChanged;
using System;

namespace Cashier.Infrastructure.Global
{
    using Cashier.Common.Global;

    [AddINotifyPropertyChangedInterface]
    public class ShareData
    {
        public static AccessStatus AccessStatus = AccessStatus.None;
        public static string AccessQrCode = "";
        public static string Token => ((LoginConfirmResultData)Global.UserInfo).loginToken;
        public static long StoreId => ((LoginConfirmResultData)Global.UserInfo)?.user_info?.storeId ?? 0;
        public static long TenantId => ((LoginConfirmResultData)Global.UserInfo).user_info.tenantId;
        public static string TenantCode => ((LoginConfirmResultData)Global.UserInfo).user_info.tenantCode;

        public static long UserId => ((Global.UserInfo as LoginConfirmResultData).userId).ToLong();

        public static string UserName => ((LoginConfirmResultData)Global.UserInfo).accountName;

        public static double ScreenHeight = 768;
        public static double ScreenWidth = 1366;
        /// <summary>
        /// True only when a user object exists and its userId converts to a number above 0.
        /// </summary>
        public static bool HasLogined => Global.UserInfo != null && (Global.UserInfo as LoginConfirmResultData).userId.ToLong() > 0;
        /// <summary>
        /// Fixed at 0; it does not read the login data.
        /// </summary>
        public static long posId => 0;
        public static string posNo => ((LoginConfirmResultData)Global.UserInfo).user_info.posNo;
        public static bool ShowMenuTip = false;
        public static ReceptionHideMemberInfoConfig HideMemberInfoConfig { get; set; }
        public static ProductShowInfo ProductShowInfo { get; set; }
        /// <summary>
        /// Delegate for fetching the current shift log; null until something assigns it.
        /// </summary>
        public static Func<PosShiftLog> ShiftGetter { get; set; }
        /// <summary>
        /// With gram units the cap is 999999 whole grams; any other unit gives 9999999/1000 =
        /// 9999.999, allowing three decimals.
        /// </summary>
        public static decimal WeightMax => GlobalObject.SaleConfig.WeighUnitTypeNew == "g" ? 999999 : 9999999m / 1000;
        public static bool WeightCanDecimal => GlobalObject.SaleConfig.WeighUnitTypeNew != "g";
        public static int QuantityMax => 999999;
        /// <summary>
        /// 9999.999, the cap for decimal quantities.
        /// </summary>
        public static decimal QuantityDecimalMax => 9999999m / 1000;
        /// <summary>
        /// 99999999/100 = 999999.99, two decimal places.
        /// </summary>
        public static decimal PriceMax => 99999999m / 100;
    }
}
