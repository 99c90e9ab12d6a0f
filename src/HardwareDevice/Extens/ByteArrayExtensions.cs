/*
 * Helpers for byte arrays: turning bytes into hex text, and finding where a pattern of bytes sits
 * in a larger array, searching backward or forward. Both searches use the same input check and
 * return -1 when the input is invalid or nothing matches. Each candidate position is tested by
 * comparing a Skip/Take window of the source with the pattern.
 */
using System.Linq;
using System.Text;

namespace HardwareDevice.Extens;

internal static class ByteArrayExtensions
{
    /// <summary>
    /// byte数组转16进制字符串
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="upperCase">是否大写</param>
    /// <returns></returns>
    public static string ToHexString(this byte[] bytes, bool upperCase = true)
    {
        // A null or empty array yields an empty string rather than throwing.
        if (bytes == null || !bytes.Any())
        {
            return "";
        }

        StringBuilder sb = new(256);
        foreach (var item in bytes)
        {
            // Each byte becomes exactly two hex digits, e.g. 0x0A gives "0A", or "0a" when
            // upperCase is false.
            var format = upperCase ? "X2" : "x2";
            sb.Append(item.ToString(format));
        }
        return sb.ToString();
    }

    /// <summary>
    /// 反向查找数组中的任意子数组
    /// </summary>
    public static int FindSequenceReversed(this byte[] source, byte[] pattern)
    {
        return source.FindSequenceReversed(0, pattern);
    }

    /// <summary>
    /// 入参是否有效
    /// </summary>
    /// <param name="source"></param>
    /// <param name="start"></param>
    /// <param name="pattern"></param>
    /// <returns></returns>
    private static bool IsConditionInalid(byte[] source, int start, byte[] pattern)
    {
        // Because start must be an index inside source, an empty source is always invalid, even
        // with an empty pattern.
        return
            source == null ||
            pattern == null ||
            pattern.Length > source.Length ||
            start < 0 ||
            start > source.Length - 1;
    }

    /// <summary>
    /// 反向查找数组中的任意子数组，使用这个需要确认start下标后去是否是预期数据
    /// </summary>
    /// <param name="start">起始下标</param>
    public static int FindSequenceReversed(this byte[] source, int start, byte[] pattern)
    {
        if (IsConditionInalid(source, start, pattern))
        {
            return -1;
        }

        // The scan begins at the last window that fits, moved back by start, so start counts
        // positions skipped from the end. E.g. source length 10, pattern length 3, start 2: i runs
        // 5, 4 … 0, and the first hit found is the rightmost one.
        for (int i = (source.Length - pattern.Length - start); i > -1; i--)
        {
            if (source.Skip(i).Take(pattern.Length).SequenceEqual(pattern))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 从头开始查找数组中的任意子数组，使用这个需要确认start下标后去是否是预期数据
    /// </summary>
    /// <param name="start">起始下标</param>
    public static int FindSequence(this byte[] source, int start, byte[] pattern)
    {
        if (IsConditionInalid(source, start, pattern))
        {
            return -1;
        }

        // Windows near the end are shorter than the pattern, because Take stops at the end of
        // source, so they cannot equal a non-empty pattern.
        for (int i = start; i < source.Length; i++)
        {
            if (source.Skip(i).Take(pattern.Length).SequenceEqual(pattern))
            {
                return i;
            }
        }
        return -1;
    }
}
