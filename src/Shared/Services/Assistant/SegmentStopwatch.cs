/*
 * Times named segments of one run on top of Stopwatch: each AddPeriodAndSetNextStart records the
 * milliseconds since the last mark, and StopAndLog writes one line with the total and those
 * segments to the injected logger. The last mark and the segment list are shared state, so Reset
 * or ResetRestart must clear them between runs.
 */
using Infrastructure.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Shared.Services.Assistant;

public class SegmentStopwatch : Stopwatch
{
    private readonly ILsLogger _logger;

    private readonly List<string> _periods = new List<string>();

    /// <summary>
    /// Elapsed milliseconds at the previous mark; a segment's length is the current elapsed time
    /// minus this, so marks at 120 and 450 give segments of 120ms and 330ms.
    /// </summary>
    private long _lastElapsed;
    private string _name;

    public void SetName(string name)
    {
        _name = name;
    }

    public SegmentStopwatch(ILsLogger appLogger)
    {
        _logger = appLogger;
    }

    public void AddPeriodAndSetNextStart(string periodName)
    {
        if (periodName == null) throw new ArgumentNullException(nameof(periodName));

        _periods.Add($"{periodName}:{ElapsedMilliseconds - _lastElapsed}ms");
        SetPeriodStart();
    }

    public void SetPeriodStart()
    {
        _lastElapsed = ElapsedMilliseconds;
    }

    public string GetElapsedDescription(bool includeTotalTime = true)
    {
        var result = _periods.Select(o => o).ToList();

        if (includeTotalTime) result.Insert(0, $"总计:{ElapsedMilliseconds}ms");

        return "<" + _name + ">耗时分析--" + ToCommaSeparatedString(result);
    }

    private string ToCommaSeparatedString<T>(IEnumerable<T> enumerable, string enclosedBy = "")
    {
        if (enumerable == null || !enumerable.Any()) return "";
        return string.Join(",", enumerable.Select(o => $"{enclosedBy}{o}{enclosedBy}"));
    }

    public void StopAndLog()
    {
        Stop();
        var description = GetElapsedDescription();
        _logger.Info(description);
    }
    /// <summary>
    /// This hides rather than overrides Stopwatch.Reset, which is not virtual, so a call through a
    /// Stopwatch reference leaves the segments and last mark in place.
    /// </summary>
    public void Reset()
    {
        base.Reset();
        _periods.Clear();
        _lastElapsed = 0;
    }

    public void ResetRestart()
    {
        Reset();
        Restart();
    }


}
