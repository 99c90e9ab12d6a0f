namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// A key and its display text, as listed for an enum's values.
    /// </summary>
    public class KeyValueItem
    {
        public KeyValueItem(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
