/*
 * Holds the filter fields for an order search: order number, start and end time, payment way,
 * order state and order source. Each setter returns early when the value is unchanged. Otherwise
 * it stores the value and reports its own property name through OnPropertyChanged. The times are
 * plain strings that are neither parsed nor compared with each other here, so an end time earlier
 * than the start time is accepted.
 */
using System;
using Cashier.Infrastructure.Model;

#nullable enable
namespace Cashier.Model;

public class SearchConditionModel : BaseModel
{
    /// <summary>
    /// 订单号
    /// </summary>
    private string? orderNo;
    public string? OrderNo
    {
        get => orderNo; set
        {
            // The comparison is ordinal and case-sensitive, so changing only the letter case of an
            // order number still notifies; null replacing null does not.
            if (string.Equals(orderNo, value))
            {
                return;
            }
            this.orderNo = value;
            this.OnPropertyChanged(nameof(OrderNo));
        }
    }
    private string? startTime;
    public string? StartTime
    {
        get => startTime; set
        {
            if (string.Equals(startTime, value))
            {
                return;
            }
            this.startTime = value;
            this.OnPropertyChanged(nameof(StartTime));
        }
    }
    private string? endTime;
    public string? EndTime
    {
        get => endTime; set
        {
            if (string.Equals(endTime, value))
            {
                return;
            }
            this.endTime = value;
            this.OnPropertyChanged(nameof(EndTime));
        }
    }
    /// <summary>
    /// The int codes start at 0 and accept any value; this class defines no meaning or range for
    /// them.
    /// </summary>
    private int postWay;
    /// <summary>
    /// 收银方式
    /// </summary>
    public int PostWay
    {
        get => postWay; set
        {
            if (postWay == value)
            {
                return;
            }
            this.postWay = value;
            this.OnPropertyChanged(nameof(PostWay));
        }
    }
    private int orderState ;
    /// <summary>
    /// 订单状态
    /// </summary>
    public int OrderState
    {
        get => orderState; set
        {
            if (orderState == value)
            {
                return;
            }
            this.orderState = value;
            this.OnPropertyChanged(nameof(OrderState));
        }
    }
    private int orderSource ;
    /// <summary>
    /// 订单来源
    /// </summary>
    public int OrderSource
    {
        get => orderSource; set
        {
            if (orderSource == value)
            {
                return;
            }
            this.orderSource = value;
            this.OnPropertyChanged(nameof(OrderSource));
        }
    }

}
