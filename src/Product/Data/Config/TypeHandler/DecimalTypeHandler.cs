/*
 * Type handler for decimal values: Parse passes the raw value to the ToDecimal extension with 0
 * and NumberStyles.Currency, and SetValue writes the value unchanged.
 */
using Dapper;
using System.Data;
using System.Globalization;

namespace Product.Data.Config.TypeHandler
{
    public class DecimalTypeHandler : SqlMapper.TypeHandler<decimal>
    {
        public override decimal Parse(object value)
        {
            return value.ToDecimal(0, NumberStyles.Currency);
        }

        public override void SetValue(IDbDataParameter parameter, decimal value)
        {
            parameter.Value = value;
        }
    }
}
