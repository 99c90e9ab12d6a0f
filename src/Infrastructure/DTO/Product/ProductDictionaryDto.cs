/*
 * A plain string key and value pair, with no defaults set.
 */
namespace Infrastructure.DTO.Product
{
    public class ProductDictionaryDto
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
