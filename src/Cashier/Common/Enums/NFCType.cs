/*
 * NFC payment trigger modes: started by the consumer (0) or the cashier (1).
 */
using System.ComponentModel;

namespace Cashier.Common.Enums
{
    public enum NFCType
    {
        [Description("消费者唤起模式")]

        ConsumerPattern = 0,

        [Description("收银员唤起模式")]
        CashierMode = 1,
    }
}
