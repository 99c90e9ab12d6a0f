using Printer.Template.Enums;

namespace Printer.Main.Template.Receipt.Template
{
    /// <summary>
    /// 标签打印内容
    /// </summary>
    public class LabelPrintContent
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public int DotWidth { get; set; }

        public int DotHeight { get; set; }

        /// <summary>
        /// 命名
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string data { get; set; }

        /// <summary>
        /// 内容X坐标
        /// </summary>
        public int x { get; set; }

        public int XOffset { get; set; }

        /// <summary>
        /// 内容Y坐标
        /// </summary>
        public int y { get; set; }

        /// <summary>
        /// 打印张数
        /// </summary>
        public int sheets { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public DataType dataType { get; set; }

        /// <summary>
        /// 条码高度
        /// </summary>
        public int barCodeHeight { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string logoPath { get; set; }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public int roateAngle { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        public int fontSize { get; set; }

        public string FontName { get; set; }

        /// <summary>
        /// 文本对齐方式
        /// </summary>
        public AlignStyle alignStyle { get; set; }

        /// <summary>
        /// 字符大小样式
        /// </summary>
        public FontStyle fontSizeStyle { get; set; }

        /// <summary>
        /// 内容框宽度
        /// </summary>
        public int contentWidth  { get; set; }

        /// <summary>
        /// 内容框高度
        /// </summary>
        public int contentHeight { get; set; }

        public bool IsPaired { get; set; }

        public string PairedValue { get; set; }

        /// <summary>
        /// 设置类型和参数
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="data"></param>
        public void SetTypeAndAppend(DataType dataType, string data)
        {
            // dataType is replaced but data is appended to, so repeated calls concatenate. A null
            // data becomes just the appended text.
            this.dataType = dataType;
            this.data += data;
        }
    }
}
