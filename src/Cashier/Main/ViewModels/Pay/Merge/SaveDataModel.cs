/*
 * Holds the mixed-payment remaining amount and the payment blocks, so both can be restored
 * together when the view switches.
 */
using System.Collections.Generic;
using Cashier.UI.Controls.Pay.Merge;

namespace Cashier.Main.ViewModels.Pay.Merge
{
    /// <summary>
    /// 保存这些值，保证在点击切换时，选择一致
    /// </summary>
    public class SaveDataModel
    {
        /// <summary>
        /// 混合支付剩余金额
        /// </summary>
        public decimal SavedRemainingAmount { get; set; }

        public List<MergePayBlock> MergePayBlocks { get; set; }
    }
}
