/*
 * Keeps one shared DebounceBatcher<T> for each type argument T, created by the first Configure
 * call and read back through Instance. Both members take the same lock, so Instance sees a batcher
 * only after Configure has finished building it. Configure must therefore run before the first
 * Instance read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cashier.Main.Business.MqttEvent;

/// <summary>
/// 防抖批处理单例 - 线程安全的全局访问点
/// </summary>
/// <typeparam name="T">批处理项目的类型</typeparam>
public static class BatcherSingleton<T>
{
    private static readonly object _lock = new object();
    /// <summary>
    /// Static fields of a generic class are separate for each closed type, so every T gets its own
    /// batcher and lock.
    /// </summary>
    private static DebounceBatcher<T> _batcher;

    /// <summary>
    /// 配置并初始化批处理器实例（只能调用一次）
    /// </summary>
    public static void Configure(string name, int maxCount, TimeSpan delay, Func<List<T>, Task> excute, Func<bool> preBreakCheck = null)
    {
        // This check runs before the lock, so a null callback throws even when a batcher already
        // exists.
        if (excute == null)
        {
            throw new ArgumentNullException(nameof(excute));
        }

        lock (_lock)
        {
            // Later calls return here without error, and their arguments are ignored.
            if (_batcher != null)
            {
                return;
            }

            _batcher = new DebounceBatcher<T>(name, maxCount, delay, excute, preBreakCheck);
        }
    }

    /// <summary>
    /// 获取批处理器实例
    /// </summary>
    /// <exception cref="InvalidOperationException">未调用Configure初始化时抛出</exception>
    public static DebounceBatcher<T> Instance
    {
        get
        {
            lock (_lock)
            {
                if (_batcher == null)
                {
                    throw new InvalidOperationException("先调用Configure初始化");
                }

                return _batcher;
            }
        }
    }
}
