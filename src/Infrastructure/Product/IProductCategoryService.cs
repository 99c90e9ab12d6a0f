/*
 * Contract for reading product categories as PosProductCategoryDto items. Lookups work by id,
 * name, type value or weighing mode. Categories can also be added, renamed, reordered and deleted.
 * Every member runs synchronously except deletion, which takes a ProductCategoryDelReqDto and
 * asynchronously returns a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Infrastructure.DTO.Category;

namespace Infrastructure.Product;

public interface IProductCategoryService
{
    List<PosProductCategoryDto> GetCategoriesByIds(IEnumerable<long> categoryIds);
    PosProductCategoryDto GetCategoryById(long categoryId);

    List<PosProductCategoryDto> GetSortedTopLevelCategories();

    List<PosProductCategoryDto> GetAllSortedCategoryItems();

    List<PosProductCategoryDto> GetAllChildCategoryItemsByTenanId(int pcType);

    List<PosProductCategoryDto> GetAllParentCategoryItemsByTenanId(int pcType);
    
    List<PosProductCategoryDto> GetAllCategoryItemsByTenanId(int pcType);

    PosProductCategoryDto GetDefultCategoryItem(int pcType);

    PosProductCategoryDto GetNameCategoryItem(string nameType);

    List<PosProductCategoryDto> GetCategoryListByWeightWay();

    /// <summary>
    /// Ids are strings here, while the lookups above take long ids. When omitted, parentId is the
    /// string "0" and level is 1.
    /// </summary>
    void AddCategory(string id, string name,long? showNumber, string categoryPath, string parentId = "0",
        int level = 1);
    void UpdateCategory(string id, string name, long? showNumber, int status = 1);

    void UpdateSort(List<ProductCategorySortDto> sortDto);

    Task<string> DelectedCategoryRequest(ProductCategoryDelReqDto ids);
}
