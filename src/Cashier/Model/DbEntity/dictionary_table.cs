/*
 * Key/value row for stored settings; Key and Value are both plain strings.
 */
namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 字典表，按Key存取配置值
    /// </summary>
    public class dictionary_table
    {
        public long id { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
