/*
 * Bindable model for a prompt that lists products a voucher does not apply to. Its title and
 * button labels are editable and start from built-in text. Each setter skips unchanged values
 * before calling SetProperty, so bindings are notified only on change. TgProduct carries each
 * listed product's ids, name, quantity and subtotal.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace Cashier.Main.Models
{
    public class RemoveNoVoucherProductModel : BindableBase
    {
        private string title = "该代金券不适用于以下商品";
        public string Title
        {
            get => title; set
            {
                if(string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref title, value);
            }
        }

        /// <summary>
        /// The setter compares references, so assigning a new list always notifies, even when it
        /// holds the same items. Adding to or removing from the current list notifies nothing,
        /// because List&lt;T&gt; raises no change events, so assign a new list to refresh the view.
        /// </summary>
        private List<TgProduct> tgProductsList;
        public List<TgProduct> TgProductsList
        {
            get => tgProductsList; set
            {
                if (Equals(tgProductsList, value))
                {
                    return;
                }
                this.SetProperty(ref tgProductsList, value);
            }
        }

        private string cancelBtnText = "继续核销";
        public string CancelBtnText
        {
            get => cancelBtnText; set
            {
                if (string.Equals(cancelBtnText, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref cancelBtnText, value);
            }
        }

        private string cancelBtnTagText = "移除不可用商品";
        public string CancelBtnTagText
        {
            get => cancelBtnTagText; set
            {
                if (string.Equals(cancelBtnTagText, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref cancelBtnTagText, value);
            }
        }

        private string okButtonContent = "取消核销";
        public string OKButtonContent
        {
            get => okButtonContent; set
            {
                if (string.Equals(okButtonContent, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.SetProperty(ref okButtonContent, value);
            }
        }
    }

    /// <summary>
    /// This is plain data with no change notification, so edits made after binding do not show in
    /// the view. ProdNum is decimal, so quantities need not be whole numbers.
    /// </summary>
    public class TgProduct
    {
        /// <summary>
        /// 商品Id
        /// </summary>
        public long ProductId { get; set; }


        /// <summary>
        /// 商品规格Id
        /// </summary>
        public long SpecId { get; set; }


        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal ProdNum { get; set; }

        /// <summary>
        /// 实收金额小计 
        /// </summary>
        public decimal ProdSubtotalAmt { get; set; }

    }
}
