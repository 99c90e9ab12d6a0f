/*
 * Static, settable callback through which code can hand a message string off for asynchronous
 * handling; it stays null until something assigns it.
 */
using System;
using System.Threading.Tasks;

namespace HardwareDevice.Core
{
    public class WaringNotice
    {
        public static Func<string,Task> NoticeMSgAsync {  get; set; }
    }
}
