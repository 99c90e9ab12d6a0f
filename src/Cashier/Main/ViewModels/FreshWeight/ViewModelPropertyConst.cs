/*
 * Provides view-model property names for change notifications, each equal to its own identifier
 * through nameof.
 */
namespace Cashier.Main.ViewModels.FreshWeight
{
    /// <summary>
    /// 视图模型属性名（属性变更通知用）
    /// </summary>
    public static class ViewModelPropertyConst
    {
        /// <summary>
        /// nameof on the constant itself yields its identifier, e.g. PaymentOptions is
        /// "PaymentOptions"; the string must match the view-model property exactly, including case.
        /// </summary>
        public const string PaymentOptions = nameof(PaymentOptions);
        public const string ChangePriceShortcutKey = nameof(ChangePriceShortcutKey);
        public const string MoJiaoShortcutKey = nameof(MoJiaoShortcutKey);
        public const string MoFenShortcutKey = nameof(MoFenShortcutKey);
        public const string CouponShortcutKey = nameof(CouponShortcutKey);
        public const string UseChangePrice = nameof(UseChangePrice);
        public const string UseRoundJiao = nameof(UseRoundJiao);
        public const string UseRoundFen = nameof(UseRoundFen);
        /// <summary>
        /// The VM-suffixed names must match the property names holding child view models, or
        /// bindings to those children never refresh.
        /// </summary>
        public const string OrderPreferentialVM = nameof(OrderPreferentialVM);
        public const string PayHomeVM = nameof(PayHomeVM);
        public const string ShoppingCartVM = nameof(ShoppingCartVM);
        /// <summary>
        /// These are consts, so their values are compiled into calling code; renaming a property
        /// without renaming its constant leaves its notifications unmatched.
        /// </summary>
        public const string CloseCmd = nameof(CloseCmd);
    }
}
