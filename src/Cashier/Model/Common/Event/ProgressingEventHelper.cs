namespace Cashier.Model.Common.Event
{
    /// <summary>
    /// 进度事件帮助类
    /// </summary>
    public static class ProgressingEventHelper
    {
        /// <summary>
        /// 最大进度值
        /// </summary>
        public const int MaxProgressValue = 100;
        /// <summary>
        /// 状态
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="state"></param>
        public static  void NotifyState(this ProgressingEventHandler handler, string state)
        {
            // A null handler is a no-op, so callers can notify when nobody has subscribed.
            handler?.Invoke(ProgressingEventArgs.OnlyState(state));
        }
        /// <summary>
        /// 状态和进度
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="state"></param>
        /// <param name="progress"></param>
        public static void NotifyStateAndProgresss(this ProgressingEventHandler handler, string state, int progress,bool isCompletedSuccess = false)
        {
            // Progress is passed as given, without the 0..100 clamp that FromProgress applies.
            // isCompletedSuccess defaults to false, so a caller must pass true to mark success.
            handler?.Invoke(new ProgressingEventArgs()
            {
                State = state,
                ProgressValue = progress,
                IsCompletedSuccess = isCompletedSuccess
            });
        }
    }
}
