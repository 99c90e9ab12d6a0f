/*
 * Defines the weight reading passed between the scale drivers and the manager: a status, a net
 * weight and a deduction weight (TWeight). It provides value equality over those three fields, a
 * shallow Clone, and a factory that derives the status from the sign of a weight. ScaleResult
 * holds two shared preset readings, Error and EmptyWeight, which drivers and the manager return
 * instead of building new objects.
 */
using HardwareDevice.Enums;
using HardwareDevice.EleScale.DataTransfer;
using System;

namespace HardwareDevice.EleScale.DataTransfer
{
    /// <summary>
    /// 秤重量数据类
    /// </summary>
    public sealed class ScaleWeightData : IEquatable<ScaleWeightData>
    {
        /// <summary>
        /// 默认构造
        /// </summary>
        public ScaleWeightData() { }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public ScaleWeightData Clone()
        {
            // MemberwiseClone copies all three value-typed properties, so the copy can be changed
            // without affecting the original; ScaleManager relies on this to hand out its last
            // reading.
            return (ScaleWeightData)this.MemberwiseClone();
        }

        /// <summary>
        /// 按状态和重量构造
        /// </summary>
        /// <param name="status"></param>
        /// <param name="weight"></param>
        public ScaleWeightData(WeightStatusNew status, decimal weight)
        {
            Status = status;
            NetWeight = weight;
        }

        /// <summary>
        /// 按状态、重量和扣重构造
        /// </summary>
        /// <param name="status"></param>
        /// <param name="weight"></param>
        /// <param name="tweight"></param>
        public ScaleWeightData(WeightStatusNew status, decimal weight, decimal tweight)
        {
            Status = status;
            NetWeight = weight;
            TWeight = tweight;
        }

        /// <summary>
        /// 获取或设置秤的状态
        /// </summary>
        public WeightStatusNew Status { get; set; }

        /// <summary>
        /// 获取或设置净重（不扣除皮重）
        /// </summary>
        public decimal NetWeight { get; set; }
        /// <summary>
        /// 扣重
        /// </summary>
        public decimal TWeight { get; set; }

        /// <summary>
        /// 判断两个实例是否相等
        /// </summary>
        public bool Equals(ScaleWeightData other)
        {
            // Null compares unequal. Otherwise Status, NetWeight and TWeight must all match, so
            // two separately built readings with equal fields are equal.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return Status == other.Status &&
                   NetWeight == other.NetWeight &&
                   TWeight == other.TWeight;
        }

        /// <summary>
        /// true为稳定，负数为非稳定，0为空秤，正数为稳定（允许重量为负数的秤，重量为负数使用此方法进行换算）
        /// </summary>
        /// <param name="weight"></param>
        /// <returns></returns>
        public static ScaleWeightData FromWeightAutoStableFirst(decimal weight)
        {
            ScaleWeightData scaleWeightData = new ScaleWeightData();
            scaleWeightData.NetWeight = weight;
            // The status comes only from the sign: 0.5 gives Stable, 0 gives Empty and −0.2 gives
            // NegativeWeight. TWeight stays zero.
            if (weight > 0)
            {
                scaleWeightData.Status = WeightStatusNew.Stable;
            }
            else if (weight == 0)
            {
                scaleWeightData.Status = WeightStatusNew.Empty;
            }
            else
            {
                scaleWeightData.Status = WeightStatusNew.NegativeWeight;
            }
            return scaleWeightData;
        }

    }

    /// <summary>
    /// 全局称重常量
    /// </summary>
    public class ScaleResult
    {
        /// <summary>
        /// 全局称重常量"错误"
        /// </summary>
        public static readonly ScaleWeightData Error = new ScaleWeightData() 
        { 
            Status = WeightStatusNew.Error,
            NetWeight = -1,
            TWeight = -1
        };
        /// <summary>
        /// 全局称重常量"空秤"
        /// </summary>
        public static readonly ScaleWeightData EmptyWeight = new ScaleWeightData()
        {
            Status = WeightStatusNew.Empty,
            NetWeight = 0,
            TWeight = 0
        };
    }
}
