/*
 * A Dapper type handler for decimal. Columns are read through Convert.ToDecimal, which throws
 * InvalidCastException on DBNull, and parameters take the value unchanged.
 */
using System;
using System.Data;

namespace Cashier.Common.TypeHandler
{
    public class DecimalTypeHandler : global::Dapper.SqlMapper.TypeHandler<decimal>
    {
        public override decimal Parse(object value)
        {
            return Convert.ToDecimal(value);
        }

        public override void SetValue(IDbDataParameter parameter, decimal value)
        {
            parameter.Value = value;
        }
    }
}
