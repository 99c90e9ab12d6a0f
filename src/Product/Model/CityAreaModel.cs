/*
 * Plain data holder for a province, city and county, each level carried as a numeric id, a code
 * string and a name; it has no logic and raises no change notifications.
 */
namespace Product.Model
{
    public class CityAreaModel
    {
        /// <summary>
        /// 省ID
        /// </summary>
        public long provinceId { get; set; }
        public string provinceCode { get; set; }

        /// <summary>
        /// 省名称
        /// </summary>
        public string provinceName { get; set; }


        /// <summary>
        /// 市ID
        /// </summary>
        public long cityId { get; set; }
        public string cityCode { get; set; }

        /// <summary>
        /// 市名称
        /// </summary>
        public string cityName { get; set; }


        /// <summary>
        /// County fields mirror the province and city trio.
        /// </summary>
        public long countyId { get; set; }
        public string countyCode { get; set; }

        public string countyName { get; set; }
    }
}
