/*
 * Type handler for int values: Parse hands the raw value to the ToInt extension, and SetValue
 * writes the value unchanged.
 */
using Dapper;
using System.Data;

namespace Product.Data.Config.TypeHandler
{
    public class IntTypeHandler : SqlMapper.TypeHandler<int>
    {
        public override int Parse(object value)
        {
            return value.ToInt();
        }

        public override void SetValue(IDbDataParameter parameter, int value)
        {
            parameter.Value = value;
        }
    }
}
