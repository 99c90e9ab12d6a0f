/*
 * Describes one selectable parameter of a statistics report: the report it belongs to, its
 * position, its name and whether it is checked. Each setter returns early on an equal value.
 * Otherwise it stores the value and hands its own property name to OnPropertyChanged.
 */
using System;
using Cashier.Common.Enums;
using Cashier.Infrastructure.Model;

#nullable enable
namespace Cashier.Model;

public class QueryReportModel:BaseModel
{
    /// <summary>
    /// 报告枚举
    /// </summary>
    private StaticsReportEnum reportEnum;

    /// <summary>
    /// 报表枚举
    /// </summary>
    public StaticsReportEnum ReportEnum 
    {
        get => reportEnum; set
        {
            // Enum values compare by their underlying number. An integer cast to StaticsReportEnum
            // is stored even if it names no member.
            if (reportEnum == value)
            {
                return; 
            }
            this.reportEnum = value;
            this.OnPropertyChanged(nameof(ReportEnum));
        }
    }
    private int index ;
    /// <summary>
    /// 参数索引
    /// </summary>
    public int Index
    {
        get => index; set
        {
            // Index is not checked here for range or for uniqueness among parameters.
            if (index == value)
            {
                return;
            }
            this.index = value;
            this.OnPropertyChanged(nameof(Index));
        }
    }
    private string? name;
    /// <summary>
    /// 参数名
    /// </summary>
    public string? Name
    {
        get => name; set
        {
            if (string.Equals(name,value))
            {
                return;
            }
            this.name = value;
            this.OnPropertyChanged(nameof(Name));
        }
    }
    private bool check ;
    public bool Check
    {
        get => check; set
        {
            // Re-setting the same check state raises nothing, so only real toggles reach
            // listeners.
            if (check == value)
            {
                return;
            }
            this.check = value;
            this.OnPropertyChanged(nameof(Check));
        }
    }
}
