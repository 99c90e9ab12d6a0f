/*
 * Holds one process-wide promotion pricing context, reached through the Instance singleton, that
 * views can bind to. The context object is created on first read and then kept. Resetting and
 * copying both change that same object in place, so anything already holding it sees the new
 * values. CopyFrom loads results computed elsewhere, and a null source falls back to the reset
 * defaults.
 */
using Cashier.Common.Global;
using Cashier.Model.Member;
using Cashier.Model.Promotion;
using Order.Core.Models;
using Prism.Mvvm;
using System;
namespace Cashier.Main.Promotion
{
    public class PromotionDataSync : BindableBase
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, even if several threads ask
        /// for it at the same time.
        /// </summary>
        private static readonly Lazy<PromotionDataSync> _instance = new Lazy<PromotionDataSync>(() =>
        {
            return new PromotionDataSync();
        });

        /// <summary>
        /// 获取全局单例实例
        /// </summary>
        public static PromotionDataSync Instance => _instance.Value;

        private CartActivityContext _calActivityContext;
        /// <summary>
        /// 商品促销算价结果
        /// </summary>
        public CartActivityContext CalActivityContext
        {
            get
            {
                // Never returns null: the first read creates an empty context, so callers such as
                // the reset below can clear its collections without a null check.
                if (_calActivityContext == null)
                {
                    _calActivityContext = new CartActivityContext();
                }
                return _calActivityContext;
            }
            set
            {
                // Assigning the instance already held returns early; a different object is stored
                // and raises a change notification for CalActivityContext.
                if (Equals(_calActivityContext, value))
                    return;
                SetProperty(ref _calActivityContext, value);
            }
        }

        /// <summary>
        /// 重置促销数据
        /// </summary>
        public void ResetCalActivityContext()
        {
            var context = this.CalActivityContext;
            context.ProductPromotionInfos.Clear();
            context.JoinedActivityItems.Clear();
            context.JoinedActNum = 0;
            context.CanJoinActNum = 0;
            context.IsAutoUseAct = true;
            context.MaxDiscount = 0;
            context.BestPromoAmt = 0;
            context.MorePromoAmt = 0;
            context.IsExpandPromo = false;
            context.ProductPromotionOutput = null;
            context.MemberPromotionActs = null;
        }

        /// <summary>
        /// 拷贝促销上下文
        /// </summary>
        public void CopyFrom(CartActivityContext source)
        {
            if (source == null)
            {
                ResetCalActivityContext();
                return;
            }
            var target = this.CalActivityContext;
            target.IsAutoUseAct = source.IsAutoUseAct;
            target.IsExpandPromo = source.IsExpandPromo;
            target.CanJoinActNum = source.CanJoinActNum;
            target.JoinedActNum = source.JoinedActNum;
            target.BestPromoAmt = source.BestPromoAmt;
            target.MorePromoAmt = source.MorePromoAmt;
            target.MaxDiscount = source.MaxDiscount;
            // These two references are assigned as they stand, unlike the two collections below,
            // which are refilled item by item.
            target.ProductPromotionOutput = source.ProductPromotionOutput;
            target.MemberPromotionActs = source.MemberPromotionActs;

            // The target keeps its own collection objects and refills them instead of taking the
            // source's, so a null collection on the source leaves the target's collection empty.
            target.JoinedActivityItems.Clear();
            if (source.JoinedActivityItems != null)
            {
                foreach (var item in source.JoinedActivityItems)
                {
                    target.JoinedActivityItems.Add(item);
                }
            }

            target.ProductPromotionInfos.Clear();
            if (source.ProductPromotionInfos != null)
            {
                foreach (var item in source.ProductPromotionInfos)
                {
                    target.ProductPromotionInfos.Add(item);
                }
            }
        }
    }
}
