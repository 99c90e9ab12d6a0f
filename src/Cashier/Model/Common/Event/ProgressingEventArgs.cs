/*
 * Bindable progress snapshot holding a progress value, state text and success flag, plus a derived
 * percent text and completed flag. Setting ProgressValue also raises change notices for
 * ProgressDescription and IsCompleted, so bindings on those derived values refresh too. Static
 * factories build the common states: clamped progress, failed, success, completed and state-only.
 */
using System;
using System.ComponentModel;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.Common.Event
{
    /// <summary>
    /// 进度调整的事件
    /// </summary>
    public class ProgressingEventArgs : BaseModel
    {
        private int _progressValue;
        private string _state;
        private bool _isCompletedSuccess;

        /// <summary>
        /// 进度100
        /// </summary>
        public int ProgressValue
        {
            get => _progressValue;

            set
            {
                if (_progressValue == value)
                {
                    return;
                }

                _progressValue = value;
                // The derived properties have no setters of their own, so their notices must be
                // raised here or bound views would show stale text.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ProgressDescription)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsCompleted)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ProgressValue)));
            }
        }
        /// <summary>
        /// 进度描述, 进度:100%
        /// </summary>
        public string ProgressDescription => $"{ProgressValue}%";
        /// <summary>
        /// 状态
        /// </summary>
        public string State
        {
            get => _state;

            set
            {
                // Ordinal comparison: a state that differs only in case still notifies.
                if (string.Equals(_state, value, StringComparison.Ordinal))
                {
                    return;
                }

                _state = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(State)));
            }
        }
        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsCompleted => ProgressValue == 100;
        /// <summary>
        /// 是否完成成功, 完成并非就是执行成功
        /// </summary>
        public bool IsCompletedSuccess
        {
            get => _isCompletedSuccess;

            set
            {
                if (_isCompletedSuccess == value)
                {
                    return;
                }

                _isCompletedSuccess = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsCompletedSuccess)));
            }
        }
        /// <summary>
        /// 用进度转换
        /// </summary>
        /// <param name="progress"></param>
        /// <returns></returns>
        public static ProgressingEventArgs FromProgress(int progress)
        {
            // Values outside 0 to 100 become 0, so FromProgress(150) and FromProgress(-5) both
            // give "0%".
            return new ProgressingEventArgs
            {
                ProgressValue = (progress > -1) && progress <= 100
                    ? progress
                    : 0
            };
        }
        /// <summary>
        /// 用进度描述转化
        /// </summary>
        /// <returns></returns>
        public static ProgressingEventArgs Failed(string errorMessage)
        {
            // A failure counts as completed (100) with IsCompletedSuccess false, which is how
            // receivers can tell failure from success.
            return new ProgressingEventArgs
            {
                ProgressValue = 100,
                IsCompletedSuccess = false,
                State = errorMessage
            };
        }
        /// <summary>
        /// 执行成功
        /// </summary>
        /// <returns></returns>
        public static ProgressingEventArgs Success()
        {
            // Success and Completed build the same flags and progress and differ only in state
            // text.
            return new ProgressingEventArgs
            {
                IsCompletedSuccess = true,
                State = "成功",
                ProgressValue = 100
            };
        }
        /// <summary>
        /// 执行结束
        /// </summary>
        /// <returns></returns>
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
        /// 创建一个状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static ProgressingEventArgs OnlyState(string state)
        {
            // -1 bypasses FromProgress's clamping, so IsCompleted is false and ProgressDescription
            // reads "-1%", while the success flag is true.
            return new ProgressingEventArgs()
            {
                ProgressValue = -1,
                IsCompletedSuccess = true,
                State = state,
            };
        }
    }
}
