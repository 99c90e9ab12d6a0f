/*
 * Two network check kinds with explicit values: Ping is 0, Http is 1.
 */
namespace Cashier.Common.Enums;

public enum NetWorkCheckType
{
    Ping = 0,
    Http = 1
}
