using Printer.Main.Enums;
using Printer.Template.Enums;

namespace Printer.Main.Models.Printer.Label
{
    /// <summary>
    /// 标签模板元素
    /// </summary>
    public class LabelTemplateElement
    {
        /// <summary>
        /// 贴图路径
        /// </summary>
        public string ImgPath { get; set; }

        /// <summary>
        /// 元素类型，文本 或者 二维码，条码等
        /// </summary>
        public ElementType type { get; set; }

        /// <summary>
        /// 是否选择（来至于标签设置页面的选择，选择表示展示，否则隐藏。针对标签名用的）
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 内容对应的键
        /// </summary>
        public EnumLabelTemplateElement Key { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 内容对应的中文文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// X坐标
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Y坐标
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        public int Fontsize { get; set; } = 12; //默认12

        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontName { get; set; }

        /// <summary>
        /// 字体粗细
        /// </summary>
        public string FontWeight { get; set; } = "正常";

        /// <summary>
        /// 角度
        /// </summary>
        public int Angle { get; set; }

        /// <summary>
        /// 中心点X
        /// </summary>
        public double CenterX { get; set; }

        /// <summary>
        /// 中心点Y
        /// </summary>
        public double CentetY { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 条码高度，如果条码需要
        /// </summary>
        public int BarCodeHeight { get; set; } = 7;// 默认7

        /// <summary>
        /// 默认标签：用于属性中间显示的文字（如：：、=等）
        /// </summary>
        public string MiddleText { get; set; } = "：";


        /// <summary>
        /// 默认标签：用于记录当前标签名是否显示
        /// </summary>
        public bool IsShowLabelName { get; set; } = true;
        /// <summary>
        /// 用于记录当前属性是否换行，默认为true
        /// </summary>
        public bool Layout { get; set; } = true;

        /// <summary>
        /// 对齐方式
        /// </summary>
        public AlignStyle AlignStyle { get; set; }

        /// <summary>
        /// 从键，内容 ，类型等新建标签元素
        /// </summary>
        /// <param name="key"></param>
        /// <param name="content"></param>
        /// <param name="elementType"></param>
        /// <returns></returns>
        public static LabelTemplateElement FromKeyContent(EnumLabelTemplateElement key, string content, ElementType elementType = ElementType.Text)
        {
            // Display text comes from key.GetDescription(). Only Key, Text, Content and type are
            // set here, so every other property keeps its initializer: font size 12, FontWeight
            // "正常", barcode height 7, MiddleText "：", label name shown and Layout true.
            var txt = key.GetDescription();
            // The element type is Text when the caller gives none. X, Y, Width, Height, Angle and
            // the centre point all stay zero at this point.
            return new LabelTemplateElement() {  Key=key, Text = txt, Content = content, type = elementType };
        }
    }
}
