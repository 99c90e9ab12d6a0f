/*
 * Contract for creating a product category, optionally under a parent id, returning a
 * ClassicalInfo.
 */
using Cashier.Common.Model;
using Product.Model;
using System.Threading.Tasks;


namespace Product.Core.Interfaces
{
    public interface ICategoryManagementService
    {
        Task<ClassicalInfo> AddCategory(string categoryName, string parentId = null);
    }
}
