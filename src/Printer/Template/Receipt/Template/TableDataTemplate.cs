using System.Collections.Generic;

namespace Printer.Template.Receipt.Template
{
    /// <summary>
    /// The renderer draws MultiHeaders first, then MultiTableDatas, each in dictionary enumeration
    /// order rather than sorted by key.
    /// </summary>
    public class TableDataTemplate
    {
        /// <summary>
        /// 表格表头 横向顺序执行
        /// </summary>
        public List<ColumnTemplate> TableHeader { get; set; }

        /// <summary>
        /// 表格表内容 横向顺序执行
        /// </summary>
        public Dictionary<int, List<ColumnTemplate>> TableDatas { get; set; }

        /// <summary>
        /// 自定义组合多行表头 横向顺序执行
        /// </summary>
        public Dictionary<int, ColumnPara> MultiHeaders { get; set; }

        /// <summary>
        /// 自定义组合多行表数据行 横向顺序执行
        /// </summary>
        public Dictionary<int, List<RowPara>> MultiTableDatas { get; set; }
    }
}
