/*
 * Carries progress reports for a scale process: a percent value, a state text and a success flag.
 * The factory methods build the common cases. ProgressingEventHelper raises these reports through
 * a ProgressingEventHandler and does nothing when the handler is null.
 */
namespace Scales.Main.Controls.ScaleProcess
{
    public class ProgressingEventArgs
    {
        public int ProgressValue { get; set; }
        /// <summary>
        /// This is the text form of the value; for example, 45 gives "45%", and OnlyState's -1
        /// gives "-1%".
        /// </summary>
        public string ProgressDescription { get { return $"{ProgressValue}%"; } }
        public string State { get; set; }
        /// <summary>
        /// True only at exactly 100, which Failed, Success and Completed all set;
        /// IsCompletedSuccess tells those outcomes apart.
        /// </summary>
        public bool IsCompleted
        { get { return this.ProgressValue == 100; } }
        public bool IsCompletedSuccess { get; set; }
        /// <summary>
        /// Values outside 0..100 become 0: both 150 and -2 give 0, while 100 stays 100.
        /// </summary>
        public static ProgressingEventArgs FromProgress(int progress)
        {
            return new ProgressingEventArgs
            {
                ProgressValue = progress > -1 && progress <= 100 ?
                    progress : 0
            };
        }
        public static ProgressingEventArgs Failed(string errorMessage)
        {
            return new ProgressingEventArgs
            {
                ProgressValue = 100,
                IsCompletedSuccess = false,
                State = errorMessage
            };
        }
        public static ProgressingEventArgs Success()
        {
            return new ProgressingEventArgs
            {
                IsCompletedSuccess = true,
                State = "成功",
                ProgressValue = 100
            };
        }

        public static ProgressingEventArgs Completed()
        {
            return new ProgressingEventArgs
            {
                ProgressValue = 100,
                IsCompletedSuccess = true,
                State = "任务执行结束"
            };
        }
        /// <summary>
        /// -1 marks a report that carries only state text, so IsCompleted stays false.
        /// </summary>
        public static ProgressingEventArgs OnlyState(string state)
        {
            return new ProgressingEventArgs()
            {
                ProgressValue = -1, 
                IsCompletedSuccess = true,
                State = state
            };
        }
    }
    public static class ProgressingEventHelper
    {
        public const int MaxProgressValue = 100;
        public static void NotifyState(ProgressingEventHandler handler, string state)
        {
            handler?.Invoke(ProgressingEventArgs.OnlyState(state));
        }

        /// <summary>
        /// Unlike FromProgress, this passes the value through unchecked, so 150 stays 150 and
        /// IsCompleted is then false.
        /// </summary>
        public static void NotifyStateAndProgresss(ProgressingEventHandler handler, string state, int progress, bool isCompletedSuccess = false)
        {
            handler?.Invoke(new ProgressingEventArgs() { State = state, ProgressValue = progress, IsCompletedSuccess = isCompletedSuccess });
        }
    }
}
