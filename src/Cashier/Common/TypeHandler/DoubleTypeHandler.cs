/*
 * Lets Dapper read any convertible database value as a double and write doubles to parameters
 * unchanged.
 */
using System;
using System.Data;

namespace Cashier.Common.TypeHandler
{
    public class DoubleTypeHandler : global::Dapper.SqlMapper.TypeHandler<double>
    {
        public override double Parse(object value)
        {
            // A numeric string parses with the current culture.
            return Convert.ToDouble(value);
        }

        public override void SetValue(IDbDataParameter parameter, double value)
        {
            parameter.Value = value;
        }
    }
}
