/*
 * Describes a rule-detail table of up to four columns: the table holds the header titles, and each
 * ActRuleDetailRowData in RowDatas holds the cell values for the matching columns.
 */
using System.Collections.Generic;

namespace Cashier.Model.Promotion;

public class ActRuleDetailTable 
{
    public string Col1HeaderTitle { get; set; }

    public string Col2HeaderTitle { get; set; }

    public string Col3HeaderTitle { get; set; }

    public string Col4HeaderTitle { get; set; }

    public List<ActRuleDetailRowData> RowDatas { get; set; } = new List<ActRuleDetailRowData>();

    /// <summary>
    /// Counts each non-empty header title on its own, so gaps are allowed: with Col1 and Col3 set
    /// and Col2 empty the result is 2, which does not say which columns hold the titles.
    /// </summary>
    public int ColumnCount
    {
        get
        {
            var columnCount = 0;
            if (!string.IsNullOrEmpty(this.Col1HeaderTitle)) {
                columnCount++;
            }
            if (!string.IsNullOrEmpty(this.Col2HeaderTitle))
            {
                columnCount++;
            }
            if (!string.IsNullOrEmpty(this.Col3HeaderTitle))
            {
                columnCount++;
            }
            if (!string.IsNullOrEmpty(this.Col4HeaderTitle))
            {
                columnCount++;
            }
            return columnCount;
        }
    }
}

public class ActRuleDetailRowData 
{
    public string Col1ContentValue { get; set; }

    public string Col2ContentValue { get; set; }

    public string Col3ContentValue { get; set; }

    public string Col4ContentValue { get; set; }
}
