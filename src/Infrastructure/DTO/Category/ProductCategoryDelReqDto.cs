/*
 * Carries the long id of one category; DelectedCategoryRequest in the category service takes it.
 */
namespace Infrastructure.DTO.Category;

public class ProductCategoryDelReqDto
{
    public long id { get; set; }
}
