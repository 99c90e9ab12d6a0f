/*
 * Computes a page count by dividing the record count by the page size and rounding up.
 */
using System;

namespace Cashier.Data.DAL;

public static class PagingHelper
{
    /// <summary>
    /// 计算总页数
    /// </summary>
    /// <param name="count">总记录数</param>
    /// <param name="pageSize">每页数量</param>
    public static int ComputePageCount(int count, int pageSize)
    {
        // A zero or negative input gives zero pages, which also avoids dividing by zero.
        if (count <= 0 || pageSize <= 0)
            return 0;
        // For example, 101 records at 20 per page gives 5.05, rounded up to 6.
        return Math.Ceiling((double) count / pageSize).ToInt();
    }
}
