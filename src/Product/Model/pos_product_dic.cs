/*
 * Holds one numeric id together with a Key and its Value text, all as plain settable properties.
 */
using System;

namespace Product.Model
{
    public class pos_product_dic
    {
        public Int64 id { get; set; }
        /// <summary>
        /// 表主键
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 表主键对应的内容
        /// </summary>
        public string Value { get; set; }
    }


}
