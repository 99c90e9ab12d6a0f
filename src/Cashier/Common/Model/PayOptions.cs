/*
 * Collects payment inputs: a source that defaults to ShopCart, a POS pay mode, and two decimal
 * amounts for quick pay and typed entry.
 */
using Cashier.Common.Enums;

namespace Cashier.Common.Model
{
    public class PayOptions
    {
        public PaySource PaySource { get; set; } = PaySource.ShopCart;
        
        public SymeDorPayMode PosPayMode { get; set; }

        /// <summary>
        /// 快捷金额
        /// </summary>
        public decimal QuickPayAmt { get; set; }

        /// <summary>
        /// 输入金额
        /// </summary>
        public decimal InputMoney { get; set; }
    }
}
