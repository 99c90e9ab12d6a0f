using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cashier.Common
{
    /// <summary>
    /// 分段计时：每段记录距上一个标记的耗时，StopAndLog 时写一条日志
    /// </summary>
    public class PeriodStopwatch : Stopwatch
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly List<string> _periods = new List<string>();
        private readonly string _name;
        private long _lastElapsed;

        public PeriodStopwatch(string name)
        {
            _name = name;
        }

        public void AddPeriodAndSetNextStart(string periodName)
        {
            _periods.Add($"{periodName}:{ElapsedMilliseconds - _lastElapsed}ms");
            _lastElapsed = ElapsedMilliseconds;
        }

        public void StopAndLog()
        {
            Stop();
            _periods.Insert(0, $"总计:{ElapsedMilliseconds}ms");
            _logger.Info($"<{_name}>耗时分析--{string.Join(",", _periods)}");
        }
    }
}
