/*
 * Two asynchronous members: a status check and sending a byte list, each returning a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Printer.Template.Interface
{
    public interface IPrinter
    {
        Task<bool> FollowStatus();
        Task<bool> DoPrintAsync(List<byte> data);
    }
}
