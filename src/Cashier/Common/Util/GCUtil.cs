using System.Runtime;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 大量数据加载或释放后主动回收内存
    /// </summary>
    public static class GCUtil
    {
        /// <summary>
        /// 完整回收，并压缩一次大对象堆
        /// </summary>
        public static void BigDataGC()
        {
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// 完整回收
        /// </summary>
        public static void ManualGC()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
