/*
 * Holds a GroupVoucherInfo, a count, a list of PosProductModelDto and a list of ShoppingCartItem.
 * It sets no defaults, so both lists start null.
 */
using Cashier.Model.Pay;
using Cashier.Model.ViewBindable;
using Infrastructure.DTO.Product;
using System.Collections.Generic;

namespace Cashier.Core.Model
{
    public class ProductGroupVoucherData
    {
        public GroupVoucherInfo GroupVoucherInfo { get; set; }
        public int SumProuductCount { get; set; }
        public List<PosProductModelDto> posProductModelDtos { get; set; }
        public List<ShoppingCartItem> VoucherProducts { get; set; }
    }
}
