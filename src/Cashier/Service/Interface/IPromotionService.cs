using Cashier.Infrastructure.Invocation;
using Cashier.Model.Promotion;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// 促销相关服务
    /// </summary>
    public interface IPromotionService
    {
        bool IsHasPromotionActive { get; }

        /// <summary>
        /// Reports success only as a bool, so callers must check it themselves.
        /// </summary>
        bool InitV8();

        /// <summary>
        /// Asynchronous, while V8EngineAvailableProducts runs synchronously on the same
        /// DiscountInput type.
        /// </summary>
        Task<DiscountResult> V8EngineCalculate(DiscountInput input);

        /// <summary>
        /// 商品可参与的促销活动
        /// </summary>
        DiscountResult V8EngineAvailableProducts(DiscountInput input);

        /// <summary>
        /// idList defaults to null, so callers may omit it.
        /// </summary>
        List<PromotionActivity> GetPromotionActivitys(List<string> idList = null);

        PromotionActivity GetPromotionActivity(string actId);

        /// <summary>
        /// 当前系统时间是否在促销节假日时间段内
        /// </summary>
        bool IsHolidayTime();

        Task UpdatePromotionAsync();

        /// <summary>
        /// 将所有已下载的活动保存到数据库
        /// </summary>
        Task SaveActivityAsync();

        /// <summary>
        /// Returns no value, so any fetched file is kept by the implementation rather than handed
        /// back.
        /// </summary>
        Task GetPromotionJsFile();

        /// <summary>
        /// 促销节假期列表查询
        /// </summary>
        Task<List<HolidayTime>> GetPromotionHolidayTime();

        /// <summary>
        /// 促销活动列表查询
        /// </summary>
        Task<List<PromotionActivity>> QueryPromotionActivity();

        /// <summary>
        /// 获取会员已使用的促销活动次数
        /// </summary>
        Task<List<MemberPromotionAct>> QueryPromotionMemberUse(string memberNo);

        /// <summary>
        /// 获取赠品
        /// </summary>
        List<GiftProductItem> GetGiftProducts(IEnumerable<long> productIds);

        /// <summary>
        /// 获取活动标签
        /// </summary>
        Task<List<ActivityLabelItem>> GetActivityLabels();

        /// <summary>
        /// 获取活动标签描述
        /// </summary>
        /// <param name="type"></param>
        string GetLabelDesc(string type);
    }
}
