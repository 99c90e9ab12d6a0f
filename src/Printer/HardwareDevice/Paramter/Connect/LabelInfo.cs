using HardwareDevice.Enums;
using System;
using System.Security.Cryptography.X509Certificates;

namespace Printer.HardwareDevice.Paramter.Connect
{
    /// <summary>
    /// Label layout attached to each connection configuration; every configuration starts with its
    /// own instance. Rows defaults to 1 and all other numbers start at zero, so width, height and
    /// spacing must be filled in by the caller.
    /// </summary>
    public  class LabelInfo
    {
        /// <summary>
        /// 计算出标签份数（可用于多份连打设置）
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 打印语言
        /// </summary>
        public LanguageType LanguageType { get; set; }
        
        /// <summary>
        /// 纸张宽度
        /// </summary>
        public int PaperWidth { get; set; }
        
        /// <summary>
        /// 行间距
        /// </summary>
        public decimal RowSpace { get; set; }

        /// <summary>
        /// 列间距
        /// </summary>
        public decimal ColumnSpace { get; set; }

        /// <summary>
        /// 标记偏离
        /// </summary>
        public decimal MarkOffset { get; set; }

        /// <summary>
        /// 标签宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 标签高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 打印方向
        /// </summary>
        public PrintDirectionNew PrintDirectionNew { get; set; }

        /// <summary>
        /// 标签列数
        /// </summary>
        public int Rows { get; set; } = 1;

        /// <summary>
        /// 标签媒体类型
        /// </summary>
        public LabelPaperMedia PaperMedia { get; set; }
    }
}
