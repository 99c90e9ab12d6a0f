/*
 * Holds paging state: a page index that starts at 1, a page size that defaults to 10, and a total
 * count. Each setter raises a change notification through the base model, but only when the value
 * actually differs.
 */
using System.ComponentModel;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.Common;

public class DataPagingInfo : BaseModel
{
    private int _pageIndex = 1;

    public int PageIndex
    {
        get => _pageIndex;
        set
        {
            // An equal value returns early, so bindings see no event for a no-op set. There is no
            // range check, so zero or negative indexes are stored as given.
            if (_pageIndex == value) return;
            _pageIndex = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(PageIndex)));
        }
    }

    private int _pageSize = 10;

    public int PageSize
    {
        get => _pageSize;
        set
        {
            if (_pageSize == value)
            {
                return;
            }

            _pageSize = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(PageSize)));
        }
    }

    private int _totalCount;

    public int TotalCount
    {
        get => _totalCount;
        set
        {
            if (_totalCount == value) return;
            _totalCount = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(TotalCount)));
        }
    }
}
