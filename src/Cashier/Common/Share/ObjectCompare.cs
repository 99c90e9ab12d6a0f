/*
 * Compares two objects by reflection. Every public property of the first object must exist on the
 * second, under the same name or a mapped name, and its value must be equal under object.Equals.
 * Properties that only the second object has are ignored, so swapping the arguments can change the
 * result.
 */
using System;
using System.Linq;
using System.Collections.Generic;
namespace Cashier.Common.Share
{
    public class ObjectCompare
    {
        /// <summary>
        /// 比较两个对象的字段是否相同，并支持字段名称映射
        /// </summary>
        /// <param name="objA">比较的对象A</param>
        /// <param name="objB">比较的对象B</param>
        /// <param name="propertyMap">字段名称映射（key为objA字段名，value为objB字段名）</param>
        /// <returns>如果两个对象的字段（考虑映射）都相等，则返回true，否则返回false</returns>
        public static bool CompareWithMapping(object objA, object objB, Dictionary<string, string> propertyMap = null)
        {
            // Two nulls count as equal; exactly one null counts as unequal.
            if (objA == null || objB == null)
                return objA == null && objB == null;

            Type typeA = objA.GetType();
            Type typeB = objB.GetType();

            // Only objA's properties drive the comparison. An object with no public properties
            // therefore matches any non-null objB.
            return typeA.GetProperties().All(propA =>
            {
                string propNameB = propA.Name;

                // 如果存在映射关系，使用映射后的字段名
                if (propertyMap != null && propertyMap.TryGetValue(propA.Name, out string mappedPropName))
                {
                    propNameB = mappedPropName;
                }

                // 在对象B中查找对应的字段
                var propB = typeB.GetProperty(propNameB);
                if (propB == null)
                    return false; // 如果B中没有这个字段，则认为不相等

                // 比较两个字段的值
                return Equals(propA.GetValue(objA), propB.GetValue(objB));
            });
        }
    }
}
