/*
 * Wakes the upload queue to work, or uploads one share-pay order by its order number.
 */
using Cashier.Common.Enums;
using System.Threading.Tasks;

namespace Cashier.Interfaces
{

    public interface IOrderUploadQueue
    {
        void NotifyWork();

        Task UploadSharePayOrder(string orderNo);
    }
}
