/*
 * Request object that carries the single barcode to look up.
 */
namespace Infrastructure.DTO.Product
{
    public class CloudGoodsLibraryReqDto
    {
        public string barCode { get; set; }

    }
}
