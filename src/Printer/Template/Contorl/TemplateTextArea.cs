namespace Printer.Template.Contorl
{
    /// <summary>
    /// IsShow starts as true, so a new area is shown unless it is switched off.
    /// </summary>
    public class TemplateTextArea
    {
        /// <summary>
        /// 开启点
        /// </summary>
        public double StartPoint { get; set; }
        /// <summary>
        ///  结束点
        /// </summary>
        public double EndPoint { get; set; }
        /// <summary>
        /// 小票的具体内容
        /// </summary>
        public Core.Enums.PrintKeyType TicketType { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow { get; set; } = true;
    }
}
