using Cashier.Common.Enums;

namespace Printer.Main.Models.Printer.Label
{
    /// <summary>
    /// 标签打印模板（标签模板结合分类等其他可以维护的模板）
    /// </summary>
    public class LabelTemplateModel
    {
        /// <summary>
        /// Matches the value 2 described under FormatVersion. Per those notes, version 2 keeps
        /// every size in printer dots and converts in the database, while version 1 converts dots
        /// at print time. New models default to 80 x 38 paper, one row and a scale of 1.
        /// </summary>
        public const int Version2 = 2;

        /// <summary>
        /// Held as a long here. TemplatePrintResp carries tenantId as a string and PrintTemplate as
        /// long?, so moving values between them needs a parse or a null check.
        /// </summary>
        public  long TenantId { get; set; }


        /// <summary>
        /// 标签模板Id(目前支持顾客小票)
        /// </summary>
        public long LabelId { get; set; }


        /// <summary>
        /// 标签类型
        /// </summary>
        public int LabelType { get; set; }



        /// <summary>
        /// 标签模板名称
        /// </summary>
        public string LabelTemplateName { get; set; }


        //列间距
        public decimal RowSpace { get; set; }
        //行间距
        public decimal ColumnSpace { get; set; }
        //标签偏移量
        public decimal MarkOffset { get; set; }

        /// <summary>
        /// 左边距
        /// </summary>
        public int LeftSpace { get; set; }

        /// <summary>
        /// 顶部距离
        /// </summary>
        public int TopSpace { get; set; }

        /// <summary>
        /// 标签行数
        /// </summary>
        public int RowCount { get; set; } = 1;

        /// <summary>
        /// 排数
        /// </summary>
        public int Rows { get; set; } = 1;

        /// <summary>
        /// 纸张宽
        /// </summary>
        public int Width { get; set; } = 80;

        /// <summary>
        /// 纸张高
        /// </summary>
        public int Height { get; set; } = 38;

        /// <summary>
        /// 打印介质
        /// </summary>
        public LabelPaperMedia PaperMedia { get; set; }

        /// <summary>
        /// 标签的特定内容
        /// </summary>
        public List<Template.Models.TemplateData> LabelContents1 { get; set; }

        /// <summary>
        /// 标签的特定内容（旧的用来设计的结构）
        /// </summary>
        public List<LabelTemplateElement> LabelContents { get; set; }
        
        /// <summary>
        /// 2023.6.8 改为以打印机标签宽为缩放凭证：打印机打印箱体纸尺寸的宽度值；
        /// 2023年8月4日 16:07:15 改为不缩放比例
        /// </summary>
        public double ScaleValue { get; set; } = 1;

        /// <summary>
        /// 打印方向，一般是横向
        /// </summary>
        public PrintDirection PrintDirection { get; set; }

        /// <summary>
        /// 贴图路径
        /// </summary>
        public string ImgPath { get; set; }

        /// <summary>
        /// 后置标签背景角度
        /// </summary>
        public double BackAngle { get; set; }

        /// <summary>
        /// 打印点宽度
        /// </summary>
        public int DotWidth { get; set; }
        
        /// <summary>
        /// 打印基础组件的点高度
        /// </summary>
        public int DotHeight { get; set; }

        /// <summary>
        /// 是否默认标签模板
        /// </summary>
        public bool IsDefaultTemplate { get; set; }
        
        
        /// <summary>
        /// 1版本：使用打印点转换，考虑到打印时：点和毫米转换可能会存在误差;纸张大小，小票大于纸张本身
        /// 2版本：都使用点，数据库中做转换
        /// </summary>
        public int FormatVersion { get; set; }
    }
}
