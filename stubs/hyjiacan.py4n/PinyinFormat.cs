// Stand-in for hyjiacan.py4n (Chinese characters to pinyin): only the members this program uses; it gives the first letter of the pinyin only.
namespace hyjiacan.py4n
{
    /// <summary>Output format of the pinyin. The callers pass only the default; a first letter has no tone or case variants here.</summary>
    [Flags]
    public enum PinyinFormat
    {
        None = 0
    }
}
