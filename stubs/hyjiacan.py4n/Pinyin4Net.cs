// Stand-in for hyjiacan.py4n (Chinese characters to pinyin): only the members this program uses; it gives the first letter of the pinyin only.
using System.Text;

namespace hyjiacan.py4n
{
    /// <summary>
    /// Pinyin initials of Chinese characters, read from the GB2312 code: the 3755 level-1 characters
    /// (0xB0A1 to 0xD7F9) are ordered by pinyin, so each initial owns one range of codes. Characters
    /// outside that block (level-2 characters, which are ordered by radical, and characters GB2312
    /// lacks) have no entry and give an empty array.
    /// </summary>
    public static class Pinyin4Net
    {
        private static readonly Encoding Gb2312 = CreateGb2312();

        // First code of each initial's range in the level-1 block, in order; a range ends where the next begins.
        // There are no syllables starting with i, u or v.
        private static readonly (int Start, char Letter)[] Ranges =
        {
            (0xB0A1, 'a'), (0xB0C5, 'b'), (0xB2C1, 'c'), (0xB4EE, 'd'), (0xB6EA, 'e'),
            (0xB7A2, 'f'), (0xB8C1, 'g'), (0xB9FE, 'h'), (0xBBF7, 'j'), (0xBFA6, 'k'),
            (0xC0AC, 'l'), (0xC2E8, 'm'), (0xC4C3, 'n'), (0xC5B6, 'o'), (0xC5BE, 'p'),
            (0xC6DA, 'q'), (0xC8BB, 'r'), (0xC8F6, 's'), (0xCBFA, 't'), (0xCDDA, 'w'),
            (0xCEF4, 'x'), (0xD1B9, 'y'), (0xD4D1, 'z'),
        };
        private const int LevelOneEnd = 0xD7F9;

        /// <summary>The pinyin of a character as one lowercase first letter, or an empty array when it is unknown.</summary>
        public static string[] GetPinyin(char hanzi)
        {
            return GetPinyin(hanzi, PinyinFormat.None);
        }

        /// <summary>The pinyin of a character as one lowercase first letter, or an empty array when it is unknown.</summary>
        public static string[] GetPinyin(char hanzi, PinyinFormat format)
        {
            var bytes = Gb2312.GetBytes(new[] { hanzi });
            if (bytes.Length != 2)
                return Array.Empty<string>();

            int code = bytes[0] << 8 | bytes[1];
            if (code < Ranges[0].Start || code > LevelOneEnd)
                return Array.Empty<string>();

            char letter = Ranges[0].Letter;
            foreach (var (start, l) in Ranges)
            {
                if (code < start) break;
                letter = l;
            }
            return new[] { letter.ToString() };
        }

        private static Encoding CreateGb2312()
        {
            // GB2312 is one of the code pages the program registers at its start. A character
            // GB2312 lacks becomes "?", one byte, which GetPinyin rejects.
            return Encoding.GetEncoding("GB2312", EncoderFallback.ReplacementFallback, DecoderFallback.ReplacementFallback);
        }
    }
}
