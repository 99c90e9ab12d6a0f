using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common.Base;

namespace Cashier.Common.Models.Member
{
    /// <summary>
    /// 券核销统计列表行：核销记录加显示文字和行内命令
    /// </summary>
    public class CouponStatisticsPageItem : CouponVerifyInfoBean
    {
        /// <summary>
        /// 渠道 - 券类型，如 "抖音 - 团购券"
        /// </summary>
        public string CouponType_Display { get; set; }

        /// <summary>
        /// 撤销核销
        /// </summary>
        public DelegateCommandAsync<CouponStatisticsPageItem> CancelCouponCommand { get; set; }

        /// <summary>
        /// 跳转到订单
        /// </summary>
        public DelegateCommandAsync<CouponStatisticsPageItem> JumpToOrderCommand { get; set; }
    }
}
