/*
 * Checks an amount against a rounding type and returns a bool paired with a string.
 */
using Cashier.Common.Enums;
using System;

namespace Cashier.Interfaces
{
    public interface IRoundValidate
    {
        Tuple<bool, string> RoundValidate(RoundType roundType, decimal Amount);

    }

}
