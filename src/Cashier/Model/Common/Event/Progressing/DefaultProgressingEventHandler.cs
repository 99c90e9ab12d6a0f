/*
 * Forwards progress notifications to the settable ProgressingHandler delegate, scaling each
 * progress value by AccumulatedWorksToTotal before passing it on. That factor defaults to 1, which
 * leaves values unchanged. Success, failure and plain progress calls all route through
 * NotifyStateAndProgresss; success and failure send 100 with the matching success flag.
 */
namespace Cashier.Model.Common.Event.Progressing
{
    /// <summary>
    /// 默认的进度处理实现 
    /// </summary>
    public class DefaultProgressingEventHandler : IProgressingEventHandler
    {
        /// <summary>
        /// 进度回调
        /// </summary>
        public virtual ProgressingEventHandler ProgressingHandler { get; set; }
        /// <summary>
        /// 通知状态
        /// </summary>
        /// <param name="state">描述</param>
        public void NotifyState(string state)
        {

            // The extension method's null-conditional invoke means a missing handler simply drops
            // the notification.
            ProgressingHandler.NotifyState(state);
        }
        /// <summary>
        /// 通知转台和进度
        /// </summary>
        /// <param name="state">状态</param>
        /// <param name="progress">进度</param>
        public void NotifyStateAndProgresss(string state, int progress, bool isCompletedSuccess = false)
        {
            // For example, progress 50 with a factor of 0.4 reports 20. Convert.ToInt32 rounds
            // halves to even, so 5 × 0.5 = 2.5 reports 2.
            var realProgress = System.Convert.ToInt32(progress * AccumulatedWorksToTotal);
            ProgressingHandler.NotifyStateAndProgresss(state, realProgress, isCompletedSuccess);
        }
        /// <summary>
        /// 之前累积的总进度量
        /// </summary>
        public double AccumulatedWorksToTotal { get; set; } = 1;

        public void NotifySuccess(string successState)
        {
            NotifyStateAndProgresss(successState, 100, true);
        }

        /// <summary>
        /// 通知失败
        /// </summary>
        /// <param name="failedState"></param>
        public void NotifyFailed(string failedState)
        {
            // Failure still reports 100 (before scaling), so with the default factor of 1 the
            // receiver sees a completed task whose success flag is false.
            NotifyStateAndProgresss(failedState, 100, false);
        }

        /// <summary>
        /// 通知进度
        /// </summary>
        /// <param name="progress"></param>
        public void NotifyProgress(int progress)
        {
            // A null state with the success flag left false marks this as a progress-only update.
            NotifyStateAndProgresss(null, progress);
        }
    }
}
