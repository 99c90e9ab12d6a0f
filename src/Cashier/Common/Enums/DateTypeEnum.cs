/*
 * Date range choices; InThePastNinetyDays comes last, so its value is 7, after Customize (6).
 */
namespace Cashier.Common.Enums
{
    public enum DateTypeEnum
    {
        Day,
        Yesterday,
        Week,
        Month,
        InThePastSevenDays,
        InThePastThirtyDays,
        Customize,
        InThePastNinetyDays
    }
}
