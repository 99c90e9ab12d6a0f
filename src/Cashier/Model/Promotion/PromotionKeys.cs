/*
 * Groups string constants for promotion scopes, rule types, member targeting and price kinds. They
 * are compile-time consts, so every use site gets the literal value.
 */
namespace Cashier.Model.Promotion
{
    public class PromotionKeys
    {
        public const string Promo = "促";
        public const string Holiday = "Holiday";
        public const string ALL = "ALL";
        public const string CATEGORY = "CATEGORY";
        public const string SKU = "SKU";
        public const string BRAND = "BRAND";
        public const string STEPS = "steps";
        /// <summary>
        /// STEPS and CYCLE are lowercase and Holiday is mixed case, unlike the other values, so an
        /// ordinal match against incoming text must use these exact spellings.
        /// </summary>
        public const string CYCLE = "cycle";
        public const string SAME = "SAME";
        public const string DIFF = "DIFF";
        public const string MEMBER = "MEMBER";
        public const string MEMBER_LEVEL = "MEMBER_LEVEL";
        /// <summary>
        /// 会员标签
        /// </summary>
        public const string MEMBER_LABEL = "MEMBER_LABEL";
        /// <summary>
        /// The value is a string, not a number, so it only matches the text "10".
        /// </summary>
        public const string VIP_PRICE = "10";       
    }
}
