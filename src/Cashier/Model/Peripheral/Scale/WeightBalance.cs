using Cashier.Model.Peripheral.Port;
using System;

namespace Cashier.Model.Peripheral.Scale
{
    /// <summary>
    /// 称重机
    /// </summary>
    public class WeightBalance
    {
        /// <summary>
        /// 条码秤/现场秤
        /// </summary>
        public int BalanceType { get; set; }
        /// <summary>
        /// 秤名称
        /// </summary>
        public string BalanceName { get; set; }
        /// <summary>
        /// 品牌，资源名
        /// </summary>
        public string BalanceKey { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// 秤读取频率
        /// </summary>
        public int WeightFrequency { get; set; }
        /// <summary>
        /// 连接串口
        /// </summary>
        public ComInfo WeightComInfo { get; set; }

        /// <summary>
        /// Defaults to "None", so a scale built without setting it still carries a handshake value
        /// rather than null.
        /// </summary>
        public string Handshake { get; set; } = "None";

        /// <summary>
        /// A plain flag with no link to the serial settings. Nothing here ties it to a particular
        /// port.
        /// </summary>
        public bool OpenCashBox { get; set; }

        /// <summary>
        /// 是否当前启用(仅兼容旧保存方式使用)
        /// </summary>
        [Obsolete("仅兼容旧保存方式使用")]
        public bool IsCurrentUse { get; set; }

        /// <summary>
        /// [新方式]需要打印称名,用于extension属性注入
        /// </summary>
        public object PrinterObject { get; set; }

        /// <summary>
        /// 是否连续称重
        /// </summary>
        public bool IsEnableContinuousWeighing { get; set; }
    }
}
