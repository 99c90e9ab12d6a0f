/*
 * Holds one private helper that turns a three-string tuple into a RowTemplate through the ticket's
 * BuildThreeModeList, always passing the normal font.
 */
using Microsoft.Win32;
using NLog;
using Printer.Template.Enums;
using Printer.Core;
using Printer.HardwareDevice.Helper;
using Printer.Model;
using Printer.Model.Enums;
using static Printer.Template.Receipt.Template.TicketBase;

namespace Printer.Template.Receipt.Template
{
    public static class HandOverTemplateContent
    {
        static RowTemplate CreateThree(TicketBase ticket, (string, string, string) tuple)
        {
            // 使用小字号
            return ticket.BuildThreeModeList(tuple, FontStyle.NomalFont);
        }

    }
}
