/*
 * Groups a printed table's column header and its per-index rows, in both a single-header form and
 * a keyed multi-header form.
 */
using System.Collections.Generic;

namespace Cashier.Common.Print
{
    /// <summary>
    ///  Print list header
    /// </summary>
    public class TableDataTemplate
    {
        public List<ColumnTemplate> TableHeader { get; set; }
        public Dictionary<int, List<ColumnTemplate>> TableDatas { get; set; }
        public Dictionary<int, ColumnPara> MultiHeaders { get; set; }
        public Dictionary<int, List<RowPara>> MultiTableDatas { get; set; }
    }
}
