/*
 * Status flags. _MASK (0xFF) covers Info through UserDefined, and Win32Error is a separate bit,
 * 0x8000.
 */
using System;

namespace Printer.WindosAPI.Enums
{
    [Flags]
    public enum StatusType
    {
        Info = 0x1,
        Success = 0x2,
        Warning = 0x4,
        Error = 0x8,
        UserDefined = 0x10,
        _MASK = 0xFF,
        Win32Error = 0x8000
    }
}
