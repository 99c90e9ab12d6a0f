/*
 * Name query passed to QueryCloudGoodsInfoByName.
 */
namespace Infrastructure.DTO.Paramter
{
    public class OpenCloudGoodsLibraryByNameReqDto
    {
        public string goodsName { get; set; }

        /// <summary>
        /// The nullable size and startId may be left unset.
        /// </summary>
        public long? size { get; set; }

        public long? startId { get; set; }
    }
}
