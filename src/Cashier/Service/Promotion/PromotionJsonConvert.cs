/*
 * Implements the promotion engine's JSON interface with default Newtonsoft settings, plus one
 * variant that skips reference loops instead of failing on them.
 */
using Newtonsoft.Json;
using Promotion.Interface;

namespace Cashier.Service.Promotion
{
    /// <summary>
    /// 促销计算组件的JSON转换，使用Newtonsoft.Json
    /// </summary>
    public class PromotionJsonConvert : IPromotionJsonConvert
    {
        /// <summary>
        /// Built once and shared; with Ignore, a property that points back to an object already
        /// being written is left out rather than raising a self-referencing loop error.
        /// </summary>
        private static readonly JsonSerializerSettings IgnoreLoopSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 序列化对象，忽略循环依赖引用
        /// </summary>
        public string SerializeObjectToIgnoreJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, IgnoreLoopSettings);
        }

        public T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
