/*
 * Builds CSV text by putting the header row before the records and escaping every field. A line
 * ending follows each row, including the last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HardwareDevice.Helper;

/// <summary>
/// 生成CSV文本
/// </summary>
public static class CsvWriter
{
    /// <summary>
    /// 首行为列名，每行一条记录。含分隔符、引号或换行的字段加引号（quoteAll为true时全部加引号），引号写两次
    /// </summary>
    public static string WriteToText(string[] columns, IEnumerable<string[]> rows, char separator, bool quoteAll)
    {
        var sb = new StringBuilder();
        foreach (var row in new[] { columns }.Concat(rows))
        {
            sb.AppendLine(string.Join(separator, row.Select(field => Escape(field ?? string.Empty, separator, quoteAll))));
        }
        return sb.ToString();
    }

    private static string Escape(string field, char separator, bool quoteAll)
    {
        // Example: with ',' as the separator, the field a"b,c is written as "a""b,c". A plain
        // field such as abc stays unquoted unless quoteAll is set.
        if (quoteAll || field.IndexOfAny(new[] { separator, '"', '\r', '\n' }) >= 0)
        {
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }
        return field;
    }
}
