/*
 * Maps ProductInfoDto to pos_product_info, with Id as a Guid key and the remaining properties
 * mapped by name.
 */
using DapperExtensions.Mapper;
using Infrastructure.DTO.Product;

namespace Cashier.Data.Dapper
{
    public class ProductInfoClassMapper : ClassMapper<ProductInfoDto>
    {
        public ProductInfoClassMapper()
        {
            Table("pos_product_info");
            Map(o => o.Id).Key(KeyType.Guid);
            AutoMap();
        }
    }
}
