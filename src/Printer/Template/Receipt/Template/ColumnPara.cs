/*
 * One table header entry: IsAnLine true means ColumnTemplate holds a single ColumnTemplate; false
 * means it holds a List<ColumnTemplate>.
 */
namespace Printer.Template.Receipt.Template
{
    /// <summary>
    /// 多行展示数据的过程
    /// </summary>
    public class ColumnPara
    {
        public object ColumnTemplate { get; set; }

        public bool IsAnLine { get; set; }
    }
}
