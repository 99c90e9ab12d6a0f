/*
 * A two-valued flag with No as 0 and Yes as 1.
 */
namespace Cashier.Common.Enums
{
    public enum YesOrNoEnum
    {
        No = 0,
        Yes = 1
    }
}
