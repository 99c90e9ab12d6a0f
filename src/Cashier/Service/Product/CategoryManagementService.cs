/*
 * Creates a product category on the server through ICategoryService and, on success, adds it to
 * the local store through IProductCategoryService and returns a ClassicalInfo for the view.
 * Without parentId the category is created at level 1; with one it is created at level 2 under
 * that parent. In both cases its ShowNumber is one more than the largest ShowNumber among its
 * local siblings.
 */
using Cashier.Common.Toast;
using Infrastructure.DTO.Category;
using Cashier.Model;
using Cashier.Service.Interface;
using NLog;
using Product.Core.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Cashier.Service.Product
{
    public class CategoryManagementService : ICategoryManagementService
    {
        private readonly ICategoryService _categoryService;
        private readonly global::Infrastructure.Product.IProductCategoryService _productCategoryService;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public CategoryManagementService(ICategoryService categoryService, global::Infrastructure.Product.IProductCategoryService productCategoryService)
        {
            _categoryService = categoryService;
            _productCategoryService = productCategoryService;
        }

        /// <summary>
        /// Returns null when the server call fails or any exception is thrown; otherwise returns
        /// the new category with an empty Childrens collection.
        /// </summary>
        public async Task<Cashier.Common.Model.ClassicalInfo> AddCategory(string categoryName, string parentId = null)
        {
            try
            {
                //###请求服务器
                var productCategoryVo = new ProductCategoryVo();
                productCategoryVo.PcName = categoryName;

                Cashier.Common.Model.ClassicalInfo newClassicalInfo = null;

                if (string.IsNullOrEmpty(parentId))
                {
                    var allCategories = _productCategoryService.GetAllCategoryItemsByTenanId(0);
                    // Top-level siblings are all local items with PcLevel 1. For example, existing
                    // ShowNumbers 1, 4 and 2 give the new category 5, and no siblings give 1.
                    var siblings = allCategories.Where(c => c.PcLevel == 1).ToList();
                    productCategoryVo.ShowNumber = siblings.Any() ? siblings.Max(t => t.ShowNumber) + 1 : 1;
                    var responseData = await _categoryService.AddCategory(productCategoryVo, null, 1);
                    if (responseData.Success)
                    {
                        // Every square bracket is removed from the returned Data, so for example
                        // "[57]" becomes the id "57".
                        var newCategoryId = responseData.Data.Replace("[", "").Replace("]", "");
                        // A top-level category stores its own id as its path and "0" as its
                        // parent.
                        _productCategoryService.AddCategory(newCategoryId, categoryName, productCategoryVo.ShowNumber, newCategoryId.ToString(), "0", 1);// 子类
                        newClassicalInfo = new Cashier.Common.Model.ClassicalInfo()
                        {
                            Childrens = new System.Collections.ObjectModel.ObservableCollection<Cashier.Common.Model.ChildrenInfo>(),
                            Id = newCategoryId,
                            IsDefault = false,
                            IsShow = true,
                            IsType = false,
                            Name = categoryName,
                            ShowNumber = (int)productCategoryVo.ShowNumber,
                        };
                    }
                    else
                    {
                        // Shows the server's Message, or ReturnMsg when Message is null, and the
                        // method then returns null.
                        Cashier.Common.Toast.Toast.ShowTwo( responseData.Message ?? responseData.ReturnMsg, MessageBoxImage.None);
                    }
                }
                else
                {
                    var allCategories = _productCategoryService.GetAllCategoryItemsByTenanId(0);
                    // Siblings are matched by comparing each item's ParentId as a string with
                    // parentId.
                    var siblings = allCategories.Where(c => c.ParentId.ToString() == parentId).ToList();
                    productCategoryVo.ShowNumber = siblings.Any() ? siblings.Max(t => t.ShowNumber) + 1 : 1;
                    var responseData = await _categoryService.AddCategory(productCategoryVo, parentId, 2);
                    // A failed child creation shows no toast and simply returns null.
                    if (responseData.Success)
                    {
                        var newCategoryId = responseData.Data.Replace("[", "").Replace("]", "");
                        // The path lists the new id first, then the parent, for example "57,12".
                        var paths = $"{newCategoryId},{parentId}";
                        _productCategoryService.AddCategory(newCategoryId, categoryName, productCategoryVo.ShowNumber, paths, parentId, 2);// 末级
                        newClassicalInfo = new Cashier.Common.Model.ClassicalInfo()
                        {
                            Childrens = new System.Collections.ObjectModel.ObservableCollection<Cashier.Common.Model.ChildrenInfo>(),
                            Id = newCategoryId,
                            IsDefault = false,
                            IsShow = true,
                            IsType = false,
                            Name = categoryName,
                            ShowNumber = (int)productCategoryVo.ShowNumber,
                            PcNo = parentId
                        };
                    }
                }
                return newClassicalInfo;
            }
            catch (Exception e)
            {
                // Errors from the server call or from the local store are logged and end in null.
                _logger.Error(e, "添加分类失败");
                return null;
            }
        }
    }
}
