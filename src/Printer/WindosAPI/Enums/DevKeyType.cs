/*
 * Key type flags with DEV = 1, DRV = 2 and BOTH = 4.
 */
using System;

namespace Printer.WindosAPI.Enums
{
    [Flags]
    public enum DevKeyType
    {
        DEV = 1,
        DRV = 2,
        BOTH = 4
    }
}
