/*
 * Property attribute that stores one AttrType; AllowMultiple lets a single property carry several
 * of them.
 */
using Cashier.Common.Enums.AttrEnums;
using System;

namespace Cashier.Infrastructure.Attr
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class RequestCustomAttribute : Attribute
    {
        public AttrType AttrType { get; }

        public RequestCustomAttribute(AttrType attrType)
        {
            // 存储枚举参数
            AttrType = attrType;
        }
    }
}
