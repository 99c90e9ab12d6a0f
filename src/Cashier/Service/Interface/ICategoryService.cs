using Cashier.Infrastructure.Http.Request;
using Cashier.Model;

namespace Cashier.Service.Interface
{
    /// <summary>
    /// 商品类接口
    /// </summary>
    public interface ICategoryService : IService
    {
        /// <summary>
        /// 添加
        /// </summary>
        [Obsolete("此方法已过时")]
        Task<DistributedResponseBase<string>> AddCategory(ProductCategoryVo category, string parentId = null, int pcLevel = 1);

        /// <summary>
        /// 批量删除
        /// </summary>
        [Obsolete("此方法已过时")]
        Task<DistributedResponseBase<string>> DelectedCategory(ProductCategoryDelReq ids);

        /// <summary>
        /// 批量修改
        /// </summary>
        [Obsolete("此方法已过时")]
        Task<DistributedResponseBase<string>> UpdateCategory(ProductCategoryPutReq req);

        /// <summary>
        /// 批量排序修改
        /// </summary>
        [Obsolete("此方法已过时")]
        Task<DistributedResponseBase<string>> SortCategory(ProductCategorySortReq req);

    }
}
