using System;
using Infrastructure.DTO.Product;

namespace Cashier.Model.Product.Item
{
    public class ExtProduct : ProductInfoDto
    {
        public decimal SpecialPrice { get; set; }

        public DateTime? SpecialStartTime { get; set; }

        public DateTime? SpecialEndTime { get; set; }

        /// <summary>
        /// Only the presence of both dates is checked; the current time is not compared with them.
        /// </summary>
        public bool HasSpecialPrice => SpecialStartTime.HasValue && SpecialEndTime.HasValue;

        public decimal FinalSalePrice => HasSpecialPrice ? SpecialPrice : SalePrice;
    }
}
