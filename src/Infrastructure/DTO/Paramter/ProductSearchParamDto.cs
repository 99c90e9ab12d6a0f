using System.Collections.Generic;
using Infrastructure.Enums;

namespace Infrastructure.DTO.Paramter
{
    /// <summary>
    /// Filter set for product search. The nullable flags have a third, unset state besides true and
    /// false. BrandId and SupplierId start at 0. A new instance has OnlySalableStatus and IsLive
    /// true and OnlyPurchasable, SecondAll and FilterCombination false.
    /// </summary>
    public class ProductSearchParamDto
    {
        /// <summary>
        /// 是否必须销售状态
        /// </summary>
        public bool OnlyPurchasable { get; set; }

        /// <summary>
        /// 搜索关键字(商品条码,编码,名称,关键字)
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// 搜索精度
        /// </summary>
        public SearchAccuracy KeywordAccuracy { get; set; }

        /// <summary>
        /// 计重计数
        /// </summary>
        public bool? WeightOrCount { get; set; }

        /// <summary>
        /// 有货无货
        /// </summary>
        public bool? StockFlag { get; set; }

        /// <summary>
        /// 快速盘点
        /// </summary>
        public bool? QuickInventoryFlag { get; set; }

        /// <summary>
        /// 种类
        /// </summary>
        public string CategoryPath { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public long BrandId { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        public long SupplierId { get; set; }

        /// <summary>
        /// 合单(混售组合商品,他包商品)
        /// </summary>
        public IEnumerable<long>? SpecIds { get; set; }

        /// <summary>
        /// Every use of Default reads one shared object. A property set through it is seen by all
        /// later users, unlike a fresh instance.
        /// </summary>
        public static ProductSearchParamDto Default = new ProductSearchParamDto();

        public int PcType { get; set; }

        public long PcLevel { get; set; }

        public string CategoryId { get; set; }
        public bool? IsWeightWay { get; set; }

        public string LabelId { get; set; }

        public int Sort { get; set; }

        /// <summary>
        /// 用户限定条件筛选是否搜索组合商品
        /// </summary>
        public bool FilterCombination { get; set; }

        public bool SecondAll { get; set; } = false;

        /// <summary>
        /// 是否查询商品编码
        /// </summary>
        public bool IsQueryProductCode { get; set; }

        /// <summary>
        /// 是否只有销售状态商品，但需求产生了销售中和待销售的查询
        /// </summary>
        public bool OnlySalableStatus { get; set; } = true;


        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartDateTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndDateTime { get; set; }

        /// <summary>
        /// 是否查询直播库
        /// </summary>
        public bool IsLive { get; set; } = true;
    }
}
