/*
 * A Dapper type handler for int that reads through Convert.ToInt32, so 2.5 becomes 2 and 3.5
 * becomes 4, and out-of-range values throw OverflowException.
 */
using System;
using System.Data;

namespace Cashier.Common.TypeHandler
{
    public class IntTypeHandler : global::Dapper.SqlMapper.TypeHandler<int>
    {
        public override int Parse(object value)
        {
            return Convert.ToInt32(value);
        }

        public override void SetValue(IDbDataParameter parameter, int value)
        {
            parameter.Value = value;
        }
    }
}
