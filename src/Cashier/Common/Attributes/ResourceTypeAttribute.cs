/*
 * A class-level attribute that attaches one ResourceAuthKey to a view model; the key is set in the
 * constructor and is read-only afterwards.
 */
using System;
using Cashier.Common.Enums.Permissions;

namespace Cashier.Common.Attributes
{
    /// <summary>
    /// 标记视图模型所需的资源权限
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ResourceTypeAttribute : Attribute
    {
        public ResourceTypeAttribute(ResourceAuthKey resourceAuthKey)
        {
            ResourceAuthKey = resourceAuthKey;
        }

        /// <summary>
        /// 资源权限ID
        /// </summary>
        public ResourceAuthKey ResourceAuthKey { get; }
    }
}
