/*
 * A Dapper type handler that maps database values to and from long?, turning unreadable input into
 * null instead of throwing.
 */
using System;
using System.Data;
using Dapper;

namespace Cashier.Common.TypeHandler
{
    /// <summary>
    /// Int64可空类型处理器
    /// 处理数据库中的NULL值到C#的long?类型的转换
    /// </summary>
    public class LongTypeHandler : SqlMapper.TypeHandler<long?>
    {
        public override long? Parse(object value)
        {
            if (value == null || value is System.DBNull)
            {
                return null;
            }

            // 如果是字符串，先尝试解析
            if (value is string strValue)
            {
                if (string.IsNullOrWhiteSpace(strValue))
                {
                    return null;
                }
                // TryParse uses the current culture and the integer style: "42" gives 42, while
                // "4.2" or "abc" give null.
                if (long.TryParse(strValue, out var result))
                {
                    return result;
                }
                return null;
            }

            // 尝试转换为long
            try
            {
                // Non-string values go through Convert.ToInt64, which rounds fractions to even
                // (2.5 gives 2) and throws on overflow or unsupported types; the catch below turns
                // both cases into null.
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                // 转换失败时返回null，避免崩溃
                return null;
            }
        }

        public override void SetValue(IDbDataParameter parameter, long? value)
        {
            parameter.Value = value.HasValue ? (object)value.Value : System.DBNull.Value;
        }
    }
}
