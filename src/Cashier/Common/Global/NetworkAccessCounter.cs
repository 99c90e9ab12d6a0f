using Cashier.Common.Model;

namespace Cashier.Common.Global;

/// <summary>
/// Watches the timings of HTTP requests. When WeakCount slow or failed requests fall within Window,
/// the subscriber gets those requests (weak network); the first fast request after that, or
/// ReMonitor, gives it null (network back, or watching restarted).
/// </summary>
public class NetworkAccessCounter
{
    public static NetworkAccessCounter Instance { get; } = new NetworkAccessCounter();

    /// <summary>
    /// 超过该耗时（毫秒）的请求算慢请求
    /// </summary>
    private const long SlowMs = 3000;
    private const int WeakCount = 3;
    private static readonly TimeSpan Window = TimeSpan.FromMinutes(1);

    private readonly object _lock = new object();
    private readonly List<HttpRequestInfo> _slowRecords = new List<HttpRequestInfo>();
    private Action<List<HttpRequestInfo>> _callback;
    private bool _isWeak;

    public void Subscribe(Action<List<HttpRequestInfo>> callback)
    {
        _callback = callback;
    }

    public void AddRecord(HttpRequestInfo info)
    {
        if (info == null) return;
        List<HttpRequestInfo> report = null;
        bool recovered = false;
        lock (_lock)
        {
            _slowRecords.RemoveAll(r => info.StartTime - r.StartTime > Window);
            if (info.AccessErr || info.TotalMs > SlowMs)
            {
                _slowRecords.Add(info);
                if (_slowRecords.Count >= WeakCount)
                {
                    _isWeak = true;
                    report = new List<HttpRequestInfo>(_slowRecords);
                    _slowRecords.Clear();
                }
            }
            else if (_isWeak)
            {
                _isWeak = false;
                recovered = true;
            }
        }
        if (report != null) _callback?.Invoke(report);
        else if (recovered) _callback?.Invoke(null);
    }

    /// <summary>
    /// 重新开始监控：清空记录
    /// </summary>
    public void ReMonitor()
    {
        lock (_lock)
        {
            _slowRecords.Clear();
            _isWeak = false;
        }
        _callback?.Invoke(null);
    }
}
