/*
 * Maps one row of the dictionary_table table, with CsvHelper Name attributes setting the CSV
 * header used for the id, Key and Value columns.
 */
using CsvHelper.Configuration.Attributes;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    [DownloadDataMetaAttribute(TableName = "dictionary_table")]
    public class DictionaryTable
    {
        [Name("id")]
        public long Id { get; set; }
        [Name("Key")]
        public string Key { get; set; }
        [Name("Value")]
        public string Value { get; set; }  
    }
}
