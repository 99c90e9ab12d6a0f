/*
 * Lists the kinds of SQL operation, where zero means none was specified.
 */
namespace Cashier.Data.Sql;

public enum SqlOperation
{
    Unspecified = 0,
    Insert = 1,
    Update = 2,
    Delete = 3,
    Select = 4,
    Count = 5
}
