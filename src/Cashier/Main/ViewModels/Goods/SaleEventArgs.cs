using System;
using System.Collections.Generic;
using Cashier.Main.Models;
using Infrastructure.DTO.Product;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 数量输入窗确认销售时的参数
    /// </summary>
    public class SaleEventArgs : EventArgs
    {
        /// <summary>
        /// 销售的商品
        /// </summary>
        public PosProductModelDto Product { get; set; }

        /// <summary>
        /// 选中的规格商品；有值时第一个代替 Product
        /// </summary>
        public List<PosProductModelDto> SkuInfo { get; set; } = new List<PosProductModelDto>();

        /// <summary>
        /// 套餐的可选分组
        /// </summary>
        public List<OptionalProducts> OptionalCategories { get; set; } = new List<OptionalProducts>();

        /// <summary>
        /// 销售数量（重量）
        /// </summary>
        public decimal Quantity { get; set; }
    }
}
