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
        /// Both dates must be present and the current time must lie between them.
        /// </summary>
        public bool HasSpecialPrice => SpecialStartTime.HasValue && SpecialEndTime.HasValue
            && DateTime.Now >= SpecialStartTime.Value && DateTime.Now <= SpecialEndTime.Value;

        public decimal FinalSalePrice => HasSpecialPrice ? SpecialPrice : SalePrice;
    }
}
