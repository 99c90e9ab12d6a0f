/*
 * Maps DictionaryTable to dictionary_table for DapperExtensions, with Id as a database-generated
 * identity key and other properties auto-mapped.
 */
using DapperExtensions.Mapper;
using Order.Core.Models.OrderEntitys;

namespace Order.Core.DapperMapper
{
    public class DictionaryTableClassMapper : ClassMapper<DictionaryTable>
    {
        public DictionaryTableClassMapper()
        {
            this.Table("dictionary_table");
            this.Map(o => o.Id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
