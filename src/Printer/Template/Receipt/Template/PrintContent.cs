/*
 * One piece of printable output: text in a StringBuilder or an image file path, with its row
 * format, alignment and font.
 */
using Printer.Template.Enums;
using System.Text;

namespace Printer.Template.Receipt.Template
{
    public class PrintContent
    {
        public RowFormat Format { get; set; }

        /// <summary>
        /// 文字内容
        /// </summary>
        public StringBuilder Content { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string BitmapFile { get; set; }

        public AlignStyle AlignStyle { get; set; }

        public FontStyle FontStyle { get; set; }
    }
}
