/*
 * Lists the business editions. No values are assigned, so each member is numbered by its position
 * from 0: Retail is 0, AgeProduct 1 and Weight 20, and inserting a member renumbers every member
 * after it.
 */
namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// 业务版本
    /// </summary>
    public enum BusinessVersion
    {
        /// <summary>
        /// 零售版
        /// </summary>
        Retail,
        AgeProduct,
        AutomaticWeighing,
        Background,
        Company,
        Education,
        Fresh,
        FreshFoodDistribute,
        FreshProduct,
        FreshService,
        FreshWeight,
        LuShu,
        Member,
        Pro,
        SaaS,
        Standard,
        SuperMarket,
        TYPE_FRESH,
        VersionTab,
        VoiceHome,
        Weight
    }
}
