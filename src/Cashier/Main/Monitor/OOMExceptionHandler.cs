/*
 * Reacts to out-of-memory failures reported from some thread. It gathers a snapshot into
 * MemoryInfo and writes it as a fatal log entry. On the first such failure per handler instance,
 * it also sends a warning notice and starts a memory dump upload in the background. GetMemoryInfo
 * reads process, GC and performance-counter figures, using -1 where a counter cannot be read.
 */
using System;
using Prism.Ioc;
using System.Threading.Tasks;
using Infrastructure.Interfaces;
using System.Diagnostics;
using System.Text;

namespace Cashier.Main.Monitor
{
    /// <summary>
    /// OOM异常处理类
    /// </summary>
    public class OOMExceptionHandler
    {
        private readonly IWaringNotice _waringNotice;
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// Set on the first out-of-memory failure handled and never reset, so the notice and dump
        /// happen once per instance while later failures are still logged.
        /// </summary>
        private bool _isUpload;
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// OOM异常处理器
        /// </summary>
        public OOMExceptionHandler(IContainerProvider provider, IWaringNotice waringNotice)
        {
            _containerProvider = provider;
            _waringNotice = waringNotice;
        }

        /// <summary>
        /// 处理OOM异常
        /// </summary>
        public void HandleOOMException(Exception ex, string threadType)
        {
            // Only the exception itself or its direct inner exception is checked, so an
            // OutOfMemoryException nested deeper is ignored; a null ex does nothing.
            if (ex is OutOfMemoryException || ex?.InnerException is OutOfMemoryException)
            {
                // 获取详细的内存信息
                var memInfo = GetMemoryInfo();

                // 记录详细的诊断信息
                StringBuilder builder = new StringBuilder();
                // threadType is reported as the place where the failure occurred.
                builder.AppendLine($"【当前内存】: {memInfo.CurrentMemoryMB}MB");
                builder.AppendLine($"【峰值内存】 {memInfo.PeakMemoryMB}MB");
                builder.AppendLine($"【发生位置】 {threadType}");
                builder.AppendLine($"【可用物理内存】 {memInfo.AvailablePhysicalMB}MB");
                builder.AppendLine($"【进程位数】 {(Environment.Is64BitProcess ? "64位" : "32位")}");
                builder.AppendLine($"【虚拟内存限制】 {memInfo.VirtualMemoryLimitMB}MB");
                builder.AppendLine($"【大对象堆LOH大小】 {memInfo.LOHSizeMB}MB");
                builder.AppendLine($"【Gen0回收次数】 {memInfo.GCGen0Collections}");
                builder.AppendLine($"【Gen1回收次数】 {memInfo.GCGen1Collections}");
                builder.AppendLine($"【Gen2回收次数】 {memInfo.GCGen2Collections}");
                // The same report text is both logged and sent as the notice.
                _logger.Fatal(builder.ToString());

                // 只上传一次数据
                if (!_isUpload)
                {
                    // The flag is set before the notice and dump start, so even if either throws,
                    // no later call retries them.
                    _isUpload = true;
                    // 发送飞书通知
                    _waringNotice.NoticeMSgAsync(builder.ToString(), true);

                    // The dump monitor is resolved from the container only when needed. The dump
                    // runs on a thread-pool task that is not awaited, and the current private
                    // memory in MB is passed to it.
                    var monitor = _containerProvider.Resolve<MemoryDumpMonitor>();
                    Task.Run(() =>
                    {
                        monitor.CreateDumpUpload(memInfo.CurrentMemoryMB);
                    });
                }
            }
        }

        /// <summary>
        /// 获取当前内存信息
        /// </summary>
        private MemoryInfo GetMemoryInfo()
        {
            using var currentProcess = Process.GetCurrentProcess();
            // The virtual memory limit is a fixed value chosen by bitness, not a measurement: 8192
            // * 1024 = 8,388,608 MB for 64-bit and 2048 MB for 32-bit.
            var memInfo = new MemoryInfo();
            // Bytes are divided by 1024 twice with integer division, so fractions are dropped:
            // 1,610,612,736 bytes gives 1536 MB. Current memory uses private bytes, while peak
            // uses the peak working set.
            memInfo.CurrentMemoryMB = currentProcess.PrivateMemorySize64 / 1024 / 1024;
            memInfo.PeakMemoryMB = currentProcess.PeakWorkingSet64 / 1024 / 1024;

            // 获取虚拟内存限制
            memInfo.VirtualMemoryLimitMB = Environment.Is64BitProcess
                ? 8192 * 1024 // 64位进程按8TB计
                : 2048;       // 32位系统通常为2GB

            // 获取GC信息
            memInfo.GCGen0Collections = GC.CollectionCount(0);
            // GC.CollectionCount gives totals since the process started, not counts tied to this
            // failure.
            memInfo.GCGen1Collections = GC.CollectionCount(1);
            memInfo.GCGen2Collections = GC.CollectionCount(2);

            // 获取大对象堆信息
            try
            {
                // Reads the CLR large-object-heap counter for the instance named after this
                // process; any failure, such as missing counters, leaves -1 as the marker value.
                var lohCounter = new PerformanceCounter(".NET CLR Memory", "Large Object Heap size", currentProcess.ProcessName);
                memInfo.LOHSizeMB = (long)lohCounter.NextValue() / 1024 / 1024;
                lohCounter.Dispose();
            }
            catch
            {
                memInfo.LOHSizeMB = -1;
            }

            // 获取可用物理内存
            try
            {
                // System-wide available physical memory, already in MB; -1 again marks a failed
                // read.
                var availableMem = new PerformanceCounter("Memory", "Available MBytes");
                memInfo.AvailablePhysicalMB = (long)availableMem.NextValue();
                availableMem.Dispose();
            }
            catch
            {
                memInfo.AvailablePhysicalMB = -1;
            }

            return memInfo;
        }
    }

    /// <summary>
    /// 内存信息
    /// </summary>
    public class MemoryInfo
    {
        /// <summary>
        /// 当前内存(MB)
        /// </summary>
        public long CurrentMemoryMB { get; set; }
        /// <summary>
        /// 峰值内存(MB)
        /// </summary>
        public long PeakMemoryMB { get; set; }
        /// <summary>
        /// 可用物理内存(MB)
        /// </summary>
        public long AvailablePhysicalMB { get; set; }
        /// <summary>
        /// 虚拟内存限制(MB)
        /// </summary>
        public long VirtualMemoryLimitMB { get; set; }
        /// <summary>
        /// LOH大小(MB)
        /// </summary>
        public long LOHSizeMB { get; set; }
        /// <summary>
        /// GC0回收次数
        /// </summary>
        public int GCGen0Collections { get; set; }
        /// <summary>
        /// GC1回收次数
        /// </summary>
        public int GCGen1Collections { get; set; }
        /// <summary>
        /// GC2回收次数
        /// </summary>
        public int GCGen2Collections { get; set; }
    }
}
