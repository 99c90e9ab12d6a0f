/*
 * Contract that takes a product id and a source URL and asynchronously returns a string.
 */
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    public interface IProductDownloadImageService
    {
        Task<string> ConvertorImage(string productId, string originUrl);
    }
}
