/*
 * Type handler for long values: Parse hands the raw value to the ToLong extension, and SetValue
 * writes the value unchanged.
 */
using Dapper;
using System.Data;

namespace Product.Data.Config.TypeHandler
{
    public class LongTypeHandler : SqlMapper.TypeHandler<long>
    {
        public override long Parse(object value)
        {
            return value.ToLong();
        }

        public override void SetValue(IDbDataParameter parameter, long value)
        {
            parameter.Value = value;
        }
    }
}
