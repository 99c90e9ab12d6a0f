/*
 * Runs a merged payment for a given context and payment type, in two call forms.
 */
using Cashier.Common.Enums;
using Cashier.Model.Pay;
using System;
using System.Threading.Tasks;

namespace Cashier.Interfaces
{

    public interface IExecuteMergePay
    {

        /// <summary>
        /// This form returns nothing and reports success through successCallback instead of a task.
        /// </summary>
        void ExecuteMergePayAsync(MergePayContext mergePayContext,PmSignType type ,Action successCallback);

        /// <summary>
        /// This is the awaitable form; by default member pay is on, there is no member trade number
        /// and the score is zero.
        /// </summary>
        Task ExecuteMergePayAsync(MergePayContext mergePayContext, PmSignType type, bool IsExcuteMemberPay = true,string memberOutTradeNo=null,int score = 0);

    }
}
