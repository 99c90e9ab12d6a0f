/*
 * Holds the state for a quantity-entry dialog and turns a confirmed positive quantity into a Sale
 * event carrying the product. The view binds CurrentQuantity and ConfirmCommand. Confirm neither
 * closes the window nor changes state; whoever subscribes to Sale acts on the sale.
 */
using System;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Mvvm;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 商品数量（重量）输入窗：确认时以输入的数量发出 Sale
    /// </summary>
    public class ProductNumInputViewModel : BindableBase
    {
        /// <summary>
        /// Backing field for CurrentQuantity; it starts at 0, which Confirm rejects.
        /// </summary>
        private decimal _currentQuantity;
        /// <summary>
        /// Created lazily on first access of ConfirmCommand.
        /// </summary>
        private DelegateCommand _confirmCommand;

        /// <summary>
        /// 商品的称重方式
        /// </summary>
        public ProductWeightWay WeightWay { get; set; }

        /// <summary>
        /// 当前数量（重量），打开时为秤上读数
        /// </summary>
        public decimal CurrentQuantity
        {
            get => _currentQuantity;
            // SetProperty raises PropertyChanged only when the value actually changes.
            set => SetProperty(ref _currentQuantity, value);
        }

        /// <summary>
        /// 数量是否来自电子秤
        /// </summary>
        public bool IsScale { get; set; }

        /// <summary>
        /// Passed unchanged into the Sale event arguments.
        /// </summary>
        public PosProductModelDto Product { get; set; }

        /// <summary>
        /// 确认销售
        /// </summary>
        public event EventHandler<SaleEventArgs> Sale;

        /// <summary>
        /// The same command instance is returned on every access. With no can-execute check, it is
        /// always enabled.
        /// </summary>
        public DelegateCommand ConfirmCommand => _confirmCommand ??= new DelegateCommand(Confirm);

        /// <summary>
        /// WeightWay and IsScale are not read here.
        /// </summary>
        private void Confirm()
        {
            // 数量不大于0时不销售，窗口保持打开
            if (CurrentQuantity <= 0)
            {
                return;
            }
            // With no subscribers nothing happens. SkuInfo and OptionalCategories keep their
            // default empty lists, e.g. entering 1.25 sends Quantity 1.25 with no SKUs.
            Sale?.Invoke(this, new SaleEventArgs
            {
                Product = Product,
                Quantity = CurrentQuantity
            });
        }
    }
}
