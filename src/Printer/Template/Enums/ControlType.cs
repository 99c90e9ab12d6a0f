/*
 * Eleven members numbered 0 to 10 by position, with None taking zero as the default.
 */
using System;

namespace Printer.Template.Enums
{
    public enum ControlType
    {
        None,
        Single,
        Table,
        TwoColums,
        BarCode,
        QrCode,
        BitMap,
        Rows,
        MuilColums,
        TwoColumnMultiRow,
        Print
    }
}
