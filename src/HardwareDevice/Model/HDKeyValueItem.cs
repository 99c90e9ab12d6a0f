/*
 * Pairs a string key with a display value. An integer key is stored as its text, and KeyInt parses
 * it back, giving 0 for non-numeric or null keys. Example: "12" gives 12 and "a" gives 0.
 */
namespace HardwareDevice.Model
{
    /// <summary>
    /// 键值项
    /// </summary>
    public class HDKeyValueItem
    {
        public HDKeyValueItem(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public HDKeyValueItem(int key, string value) : this(key.ToString(), value)
        {
        }

        public string Key { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// 整数键，无法转换时为0
        /// </summary>
        public int KeyInt => int.TryParse(Key, out var key) ? key : 0;
    }
}
