/*
 * Checks a round-off request. The amount is first rounded by PriceHelper.RoundAmount, and a result
 * of zero or less fails with a formatted message naming the round-off kind. Otherwise
 * MaLing.MaLingJiao or MaLing.MaLingFen is called and success is returned with an empty message.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Interfaces;
using Shared.Language.Strings;
using System;

namespace Cashier.Main.Business.Validate
{
    public class RoundOffValidator : IRoundValidate
    {
        public Tuple<bool, string> RoundValidate(RoundType roundType, decimal amount)
        {
            amount = Shared.Util.Helper.PriceHelper.RoundAmount(amount);
            // The amount is checked before the type, so an unknown type with a non-positive amount
            // gets this message instead of the ArgumentException.
            if (amount <= decimal.Zero)
            {
                string roundTypeStr = roundType == RoundType.RoundJiao ? "抹角" : "抹分";
                return Tuple.Create<bool, string>(false, string.Format(Strings.RoundOffFormat, roundTypeStr));
            }

            switch (roundType)
            {
                case RoundType.RoundJiao:
                    MaLing.MaLingJiao(amount);
                    return Tuple.Create<bool, string>(true, String.Empty);
                case RoundType.RoundFen:
                    MaLing.MaLingFen(amount);
                    return Tuple.Create<bool, string>(true, String.Empty);
                default:
                    throw new ArgumentException("未知的抹零类型", "roundType");
            }
        }
    }
}
