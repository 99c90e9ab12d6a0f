using HardwareDevice.Common.Enums;
using HardwareDevice.Enums;
using HardwareDevice.Factory.BarCode;
using NLog;

namespace HardwareDevice.BarcodeScale.Contract
{
    /// <summary>
    /// 物价信息
    /// </summary>
    internal class RongDaPluModel
    {
        /// <summary>
        ///  包装重量
        /// </summary>
        public double PackageWeight { get; set; }

        /// <summary>
        /// 包装种类 0定值 1不定值
        /// </summary>
        public int PackageType { get; set; }

        /// <summary>
        /// 冰袋重量
        /// </summary>
        public int Ice { get; set; }

        /// <summary>
        /// 信息二编号
        /// </summary>
        public int Message2 { get; set; }

        /// <summary>
        /// 信息一编号
        /// </summary>
        public int Message1 { get; set; }

        /// <summary>
        /// 条码类型
        /// </summary>
        public int BarCode { get; set; }

        /// <summary>
        /// 重量单位
        /// </summary>
        public int WeightUnit { get; set; }

        /// <summary>
        /// 热键编号0~9
        /// </summary>
        public int HotKey { get; set; }

        /// <summary>
        /// 标签编号1~99
        /// </summary>
        public int LabelId { get; set; }

        /// <summary>
        /// 容包误差调整值
        /// </summary>
        public int Tolerance { get; set; }

        /// <summary>
        /// 单价 分
        /// </summary>
        public int UnitPrice { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        public int QtyUnit { get; set; }

        /// <summary>
        /// lfcode
        /// </summary>
        public int LFCode { get; set; }

        /// <summary>
        /// 形状-已锁定(默认1禁用)
        /// </summary>
        public bool IsLock { get; set; }

        /// <summary>
        /// 回扣
        /// </summary>
        public int Rebate { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public int Deptment { get; set; }

        /// <summary>
        /// 皮重
        /// </summary>
        public double Tare { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string PluName { get; set; }

        /// <summary>
        /// 物价码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 商品有效期
        /// </summary>
        public int Recomdays { get; set; }

        /// <summary>
        /// 商品保质期
        /// </summary>
        public int ShelfDays { get; set; }
    }

    /// <summary>
    /// 自定义条码
    /// </summary>
    internal class RongDaCustomBarModel
    {
        /// <summary>
        /// 条码前缀
        /// </summary>
        public int BarKind { get; set; }

        /// <summary>
        /// 起始位置
        /// </summary>
        public int OffsetLen { get; set; }

        /// <summary>
        /// 条码格式
        /// </summary>
        public string BarFormat { get; set; }

        /// <summary>
        /// 条码类型
        /// </summary>
        public int BarID { get; set; }
    }


    /// <summary>
    /// 等额改价
    /// </summary>
    internal class RongDaPriceModel
    {
        /// <summary>
        /// 物价码
        /// </summary>
        public int LFCode { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public int UnitPrice { get; set; }
    }
}
