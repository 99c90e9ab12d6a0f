/*
 * Carries a category's id, status, logo and display order; UpdateSort takes a list of these.
 */
namespace Infrastructure.DTO.Category;

public class ProductCategorySortDto
{
    public int DataStatus { get; set; }

    public long Id { get; set; }

    public string Logo { get; set; }

    public long ShowNumber { get; set; }
}
