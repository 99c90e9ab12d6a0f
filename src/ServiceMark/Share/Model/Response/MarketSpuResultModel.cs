/*
 * Wraps the service-list API response, converting its untyped Data into a MarketSpuRsp of spuList
 * items on first read of ActualData and caching it. Each MarketSpuItem mixes numeric fields with
 * counts and dates carried as strings, so callers parse those themselves.
 */
using Cashier.Common.Http;
using System.Collections.Generic;

namespace ServiceMark.Share.Model.Response
{
    public class MarketSpuResultModel : ApiResponse
    {
        MarketSpuRsp _actualData;

        public MarketSpuRsp ActualData
        {
            get
            {
                // Conversion runs only when nothing is cached and Data is present; a null Data
                // yields null without caching, so a later read can still convert.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<MarketSpuRsp>();
                }
                return _actualData;
            }
            // The setter overwrites the cache and bypasses conversion.
            set => _actualData = value;
        }
    }

    public class MarketSpuRsp
    {
        public List<MarketSpuItem> spuList { get; set; }
    }

    public class MarketSpuItem
    {
        public string categoryCode { get; set; }
        public string categoryLogo { get; set; }
        public string categoryName { get; set; }
        public string describe { get; set; }
        public string content { get; set; }

        /// <summary>
        /// 科技服务有效期
        /// </summary>
        public string expirationTime { get; set; }

        /// <summary>
        /// 功能编号编码
        /// </summary>
        public string functionCode { get; set; }

        /// <summary>
        /// 功能编号名称
        /// </summary>
        public string functionCodeName { get; set; }
        public string introduction { get; set; }
        public string introductionPicUrl { get; set; }
        public string mainPicUrl { get; set; }

        /// <summary>
        /// 是否免费 0：非免费 1：限时免费 2：终身免费
        /// </summary>
        public int isFree { get; set; }

        /// <summary>
        /// 终身免费开关  isFree=2,终身免费才有此属性
        /// </summary>
        public string isFreeSwitch { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public int number { get; set; }

        /// <summary>
        /// spu id
        /// </summary>
        public long spuId { get; set; }

        /// <summary>
        /// spu code
        /// </summary>
        public string productSpuCode { get; set; }

        /// <summary>
        /// Remaining count and days arrive as strings, unlike totalCount which is an int, so
        /// numeric comparisons need parsing first.
        /// </summary>
        public string remainingCount { get; set; }
        public string remainingDays { get; set; }
        public string saleModel { get; set; }
        /// <summary>
        /// salePrice is decimal, as in SkuInfo, so prices from both lists compare without
        /// conversion.
        /// </summary>
        public decimal salePrice { get; set; }
        public int status { get; set; }
        public int totalCount { get; set; }
        public int unit { get; set; }
        /// <summary>
        /// Matches SpuRsp.unitConvert in name and type.
        /// </summary>
        public string unitConvert { get; set; }
        public string unitName { get; set; }
        public string contactsPhone { get; set; }

        /// <summary>
        /// 限时免费开始时间
        /// </summary>
        public string freeLimitBeginTime { get; set; }

        /// <summary>
        /// 限时免费到期时间
        /// </summary>
        public string freeLimitEndTime { get; set; }

        /// <summary>
        /// 门店是否配置了短信模板  0: 未配置  大于0配置
        /// </summary>
        public int roleSaleMode { get; set; }
    }

}
