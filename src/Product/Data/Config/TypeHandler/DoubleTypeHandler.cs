using Dapper;
using System.Data;

namespace Product.Data.Config.TypeHandler
{
    public class DoubleTypeHandler : SqlMapper.TypeHandler<double>
    {
        public override double Parse(object value)
        {
            return value.ToDouble();
        }

        public override void SetValue(IDbDataParameter parameter, double value)
        {
            parameter.Value = value;
        }
    }
}
