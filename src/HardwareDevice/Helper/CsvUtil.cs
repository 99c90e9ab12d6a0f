
/*
 * Turns rows into comma-separated text with the given column headers.
 */
namespace HardwareDevice.Helper;

public static class CsvUtil
{
    /// <summary>
    /// 导出csv
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string GenerateText(string[] columns, IEnumerable<string[]> data)
    {
        // With no rows the result is an empty string, so no header line is produced either.
        if (!data.Any())
        {
            return "";
        }

        return CsvWriter.WriteToText(columns, data, ',', false);
    }
}
