/*
 * Static helpers that guard a call on its input and run work on the WPF UI thread. The list and
 * value helpers decide from the input alone whether to call the passed function or return a
 * default.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using NLog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows;

namespace Product.Data.Helper
{
    /// <summary>
    /// 调用帮助方法
    /// </summary>
    public class InvocationHelper
    {
        static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// 输入为空时返回空列表，反之调用传入的方法获取结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="P"></typeparam>
        /// <param name="inputParams"></param>
        /// <param name="getter"></param>
        /// <returns></returns>
        public static List<T> GetListWithEmptyDefault<T,P>(IEnumerable<P> inputParams, Func<IEnumerable<P>, List<T>> getter)
            where T : new()
        {
            // An empty or null input returns a new empty list without calling getter, so getter
            // never sees empty input. Otherwise getter's result is returned as is.
            if (inputParams.IsNullOrEmpty())
            {
                return new List<T>();
            }
            return getter(inputParams);
        }
        /// <summary>
        /// input不为null时，根据传入的方法返回R类型，反之返回R的默认值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="R"></typeparam>
        /// <param name="input"></param>
        /// <param name="converter"></param>
        /// <returns></returns>
        public static R SupplyWithDefault<T, R>(T input,Func<T,R> converter)
        {
            // Any non-null input calls converter. For example, SupplyWithDefault<string,
            // int>(null, s => s.Length) returns 0, and the same call with "abc" returns 3.
            if (input != null)
            {
                return converter(input);
            }
            return default;
        }

        #region UI线程相关帮助方法
        /// <summary>
        /// 在UI线程上执行
        /// </summary>
        /// <param name="action"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public  static void DispatchInUiThread(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // Dispatcher.Invoke is synchronous: the caller waits until the action finishes on the
            // UI thread, and an exception thrown by the action surfaces in the caller. This
            // requires a running WPF Application.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                action.Invoke();
            }));
        }
        #endregion
    }
}
