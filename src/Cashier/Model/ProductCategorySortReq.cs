/*
 * Request body for batch-updating category levels; each entry carries an id, a display order, a
 * status and a logo.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Cashier.Model
{
    public class ProductCategorySortReq
    {
        /// <summary>
        /// 要批量修改的分类等级列表  List<Object> [ProductCategory] 列表项属性说明如下：统一限制修改列表中的每一级
    /// 列表项数据参照如下结构 {"id":1122334455,"showNumber":1}  列表项规则 删除/修改必须要有id信息 修改有一个
    /// 必须字段 showNumber（非必要条件时，dataStatus可不填）
        /// </summary>
        [JsonProperty("level", NullValueHandling = NullValueHandling.Ignore)]
        public List<ProductCategorySortBean> Level { get; set; }
    }
/// <summary>
/// Id, ShowNumber and DataStatus are non-nullable, so they are always serialized and default to 0.
/// Only Logo is dropped when null.
/// </summary>
public class ProductCategorySortBean
    {
        [JsonProperty("dataStatus", NullValueHandling = NullValueHandling.Ignore)]
        public int DataStatus { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long Id { get; set; }
        [JsonProperty("logo", NullValueHandling = NullValueHandling.Ignore)]
        public string Logo { get; set; }
        [JsonProperty("showNumber", NullValueHandling = NullValueHandling.Ignore)]
        public long ShowNumber { get; set; }
    }
}
