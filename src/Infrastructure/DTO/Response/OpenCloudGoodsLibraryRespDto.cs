/*
 * One item in a slide-list page of goods results, inheriting the tax code, rate and goods name
 * from TaxInfoDto.
 */
using Infrastructure.DTO.Product;

namespace Infrastructure.DTO.Response;

public class OpenCloudGoodsLibraryRespDto : TaxInfoDto
{
    public string? barcode { get; set; }

    public long? brandId { get; set; }

    public string? brandName { get; set; }

    public string? made_in { get; set; }

    public string? name { get; set; }

    /// <summary>
    /// Non-nullable double, so a missing price reads as 0.
    /// </summary>
    public double price { get; set; }

    public string? spec { get; set; }

    public long? startId { get; set; }

    public long? unitId { get; set; }

    public string? unitName { get; set; }

    public string? category { get; set; }
}
