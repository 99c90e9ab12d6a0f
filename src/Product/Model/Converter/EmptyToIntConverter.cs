/*
 * CsvHelper converter that reads a field as an int, giving 0 for blank text; writing through it
 * throws.
 */
namespace Product.Model.Converter;

using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using System;

public class EmptyToIntConverter : ITypeConverter
{
    public object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
    {
        if (string.IsNullOrWhiteSpace(text))
            return 0; // 将空值转换为0

        // A failed parse, such as "12.5" or "abc", leaves result at 0.
        int.TryParse(text, out var result);
        return result;
    }

    public string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
    {
        throw new NotSupportedException();
    }
}
