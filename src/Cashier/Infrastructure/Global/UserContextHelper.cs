using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Infrastructure.ExceptionHandling;
using System;

namespace Cashier.Infrastructure.Global
{
    /// <summary>
    /// Values and checks that depend on the logged-in user and store.
    /// </summary>
    public static class UserContextHelper
    {
        /// <summary>
        /// 当前门店的配置键
        /// </summary>
        public static string GetStoreKey(string key)
        {
            return ConfigKeys.GetStoreKey(ShareData.StoreId, key);
        }

        /// <summary>
        /// 离线登录模式下抛出异常
        /// </summary>
        public static void RequireOnlineLoginMode()
        {
            if (!GlobalData.Instance.IsOnline)
            {
                throw new ServiceException(ErrorCode.NotOnlineLoginMode);
            }
        }

        /// <summary>
        /// Sets the tenant, store and creating user on an entity, on whichever of those
        /// properties its type has (TenantId/TenantID, StoreId/StoreID, CreateUserId, CreateUser,
        /// CreateDate).
        /// </summary>
        public static void SetEntityCommonProperties(object entity)
        {
            SetIfPresent(entity, "TenantId", ShareData.TenantId);
            SetIfPresent(entity, "StoreId", ShareData.StoreId);
            SetIfPresent(entity, "CreateUserId", ShareData.UserId);
            SetIfPresent(entity, "CreateUser", ShareData.UserName);
            SetIfPresent(entity, "CreateDate", DateTime.Now);
        }

        private static void SetIfPresent(object entity, string name, object value)
        {
            // TenantId is also looked up as TenantID, as the pos_* entities spell it.
            var property = entity.GetType().GetProperty(name)
                ?? (name.EndsWith("Id") ? entity.GetType().GetProperty(name.Substring(0, name.Length - 2) + "ID") : null);
            if (property != null && property.CanWrite && property.PropertyType == value.GetType())
            {
                property.SetValue(entity, value);
            }
        }
    }
}
