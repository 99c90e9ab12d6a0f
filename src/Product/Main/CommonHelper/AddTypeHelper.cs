using System.Threading.Tasks;
using Product.Controls.Controls;
using Product.Core.Interfaces;

namespace Product.Main.CommonHelper;

/// <summary>
/// Creates a top-level product category typed in on the product pages, on the server and in the
/// local store, and hands it back as the pages' category item; null when it was not created.
/// </summary>
public class AddTypeHelper
{
    private readonly ICategoryManagementService _categoryManagementService;

    public AddTypeHelper(ICategoryManagementService categoryManagementService)
    {
        _categoryManagementService = categoryManagementService;
    }

    public async Task<CoolType> AddTypeAndReturnCoolType(string categoryName)
    {
        var category = await _categoryManagementService.AddCategory(categoryName);
        return category == null ? null : new CoolType { Id = category.Id, Name = category.Name };
    }
}
