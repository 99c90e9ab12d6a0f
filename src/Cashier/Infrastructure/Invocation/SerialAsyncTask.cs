/*
 * Runs a function on the thread pool and refuses overlapping runs: a start request made while a
 * run is still executing is dropped and reported as false. StartInternal sets IsExecuting under a
 * lock and runs the function. It then passes the result to onCompleted, either on the pool thread
 * or through the WPF dispatcher. A continuation clears IsExecuting once the chain has finished,
 * whether or not it failed.
 */
using NLog;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Cashier.Infrastructure.Invocation
{
    public class SerialAsyncTask<R>
    {
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Guards the check-and-set of IsExecuting so that two callers cannot both start a run.
        /// </summary>
        private readonly object _lock = new object();

        public SerialAsyncTask()
        {
        }

        /// <summary>
        /// 获取一个值，该值指示是否正在执行
        /// </summary>
        public bool IsExecuting { get; private set; }

        /// <summary>
        /// 启动异步执行
        /// </summary>
        /// <param name="action"></param>
        /// <param name="onCompleted"></param>
        /// <param name="taskName"></param>
        public void StartAction(Action action, Action<R> onCompleted = null, string taskName = "")
        {
            // The action is wrapped as a function returning default(R), so onCompleted receives
            // default(R). Whether the run started is not reported to the caller.
            StartInternal(() =>
            {
                action?.Invoke();
                return default(R);
            }, onCompleted, taskName, false);
        }

        /// <summary>
        /// 启动异步执行
        /// </summary>
        /// <param name="func"></param>
        /// <param name="onCompleted"></param>
        /// <param name="taskName"></param>
        /// <returns>是否成功启动任务</returns>
        public bool StartFunc(Func<R> func, Action<R> onCompleted, string taskName)
        {
            return StartInternal(func, onCompleted, taskName, false);
        }

        /// <summary>
        /// 启动异步执行，回调在界面线程中调度
        /// </summary>
        /// <param name="func"></param>
        /// <param name="onCompleted"></param>
        /// <param name="taskName"></param>
        /// <returns>是否成功启动任务</returns>
        public bool StartDispatcher(Func<R> func, Action<R> onCompleted, string taskName)
        {
            // Use this when onCompleted touches UI elements, since those may only be used from the
            // UI thread.
            return StartInternal(func, onCompleted, taskName, true);
        }

        private bool StartInternal(Func<R> func, Action<R> onCompleted, string taskName, bool dispatcherInvoke)
        {
            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }

            lock (this._lock)
            {
                if (this.IsExecuting)
                {
                    if (s_logger.IsDebugEnabled)
                    {
                        s_logger.Debug($"任务[{taskName}]正在处理中,忽略本次请求。");
                    }
                    return false;
                }
                this.IsExecuting = true;
                try
                {
                    // Task.Run unwraps the async lambda, so the ContinueWith below fires only
                    // after the awaited function and the callback step have finished, not at the
                    // first await.
                    Task.Run(async () =>
                    {
                        R result = default(R);
                        try
                        {
                            //await异步方法调用，在方法完全返回之前，await后面的语句不会执行，因此可以放心地在此函数中执行状态控制
                            result = await Task.Run(func).ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            s_logger.Error(e, $"任务[{taskName}]执行过程中发生异常");
                            // Rethrowing faults the outer task, so the continuation sees the
                            // failure and logs it a second time; onCompleted is not called after a
                            // failure.
                            throw;
                        }
                        if (s_logger.IsDebugEnabled)
                        {
                            // Logs only whether the result is non-null, not the result itself.
                            s_logger.Debug($"任务[{taskName}]主功能完成，执行结果：{result != null}");
                        }
                        if (onCompleted != null)
                        {
                            if (s_logger.IsDebugEnabled)
                            {
                                s_logger.Debug($"任务[{taskName}]开始执行回调");
                            }
                            if (dispatcherInvoke)
                            {
                                // BeginInvoke returns without waiting, so IsExecuting may be
                                // cleared, and a new run started, before this UI callback has run.
                                Application.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    onCompleted(result);
                                });
                            }
                            else
                            {
                                // Called inline on the pool thread; an exception here also faults
                                // the task and is logged by the continuation.
                                onCompleted(result);
                            }
                            if (s_logger.IsDebugEnabled)
                            {
                                s_logger.Debug($"任务[{taskName}]已调用了回调");
                            }
                        }
                    }).ContinueWith((t) =>
                    {
                        //await调用被抛出的异常在这里获取
                        this.IsExecuting = false;
                        // IsExecuting is cleared just above whatever the outcome, so the next
                        // start is accepted even after a failure. A faulted task's
                        // AggregateException is logged here.
                        if (t.IsFaulted && t.Exception != null)
                        {
                            s_logger.Error(t.Exception, $"任务[{taskName}]执行过程中发生异常");
                        }
                    });
                    // true means the run was started, not that it finished or succeeded.
                    return true;
                }
                catch (TaskCanceledException)
                {
                    // Any exception while starting clears the flag again, so the task is not left
                    // marked as running.
                    this.IsExecuting = false;
                    s_logger.Info($"任务[{taskName}]被取消");
                    return false;
                }
                catch
                {
                    this.IsExecuting = false;
                    throw;
                }
            }
        }
    }
}
