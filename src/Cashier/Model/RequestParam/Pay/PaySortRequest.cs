/*
 * Carries a list of id and sort-order pairs.
 */
using System.Collections.Generic;

namespace Cashier.Model.RequestParam.Pay;


public class PaySortRequest
{
    public List<PaySortItem> PaySortList { get; set; }
}
public class PaySortItem
{
    public long Id { get; set; }
    public int Sort { get; set; }
}
