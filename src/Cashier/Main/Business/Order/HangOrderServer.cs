/*
 * Stores held orders as pos_hangOrder_info rows tied to the logged-in user (userId) and store
 * (tenantId), both read from Global.UserInfo. HangOrder inserts a caller-supplied string with
 * those ids and the current time. GetAllOrder lists the user's rows newest first, and PickUpOrder
 * loads one row by id. DelteOne and ClearAll delete one row or all of the user's rows.
 * HangOrderDataInfo groups cart, activity context, member, order flows and accumulated weight.
 */
using System.Collections.Generic;
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Model.DbEntity;
using Cashier.Model.ViewBindable;
using NLog;
using System;
using Cashier.Common.Global;
using Cashier.Data.DAL;
using Cashier.Interfaces;
using Cashier.Model.Enums;
using Cashier.UIPro.Windows;
using Shared.Model;
using System.Diagnostics;
using System.Windows;
using Prism.Ioc;
using Prism.Regions;
using Shared.Language.Strings;
using Cashier.Model.Promotion;
using Member.Share.Models;
using Cashier.Dtos.Order;
using Cashier.Dtos.Pay;
using Prism.Events;
using Cashier.Common.Event;
using ColorConverter = System.Windows.Media.ColorConverter;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;

namespace Cashier.Main.Business.Order
{
    /// <summary>
    /// 挂单中操作的所有数据
    /// </summary>
    public class HangOrderDataInfo
    {
        /// <summary>
        /// 购物车的数据
        /// </summary>
        public ShoppingCartOrder ShopCart { get; set; }

        public CartActivityContext ActivityContext { get; set; }

        public MemberDetail MemberInfo { get; set; }
        public List<SymeDorOrderFlowDto> OrderFlows { get; set; }

        public decimal CurAccumulatedWeight = 0.0m;
    }

    public class HangOrderServer : IHangOrderServer
    {
        private readonly EntityBaseDAL<pos_hangOrder_info> _hangOrderDal;


        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        public HangOrderServer(EntityBaseDAL<pos_hangOrder_info> hangOrderDal)
        {
            _hangOrderDal = hangOrderDal;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, e.g.
        /// O'Neil becomes O''Neil. A null value gives null, which string interpolation writes as
        /// nothing.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value?.ToString()?.Replace("'", "''");
        }

        /// <summary>
        /// Needs Global.UserInfo and its user_info to be set, since it reads them without the null
        /// check GetAllOrder makes. It deletes every row matching both the user and the store.
        /// </summary>
        public bool ClearAll()
        {
            return _hangOrderDal.DeleteByWhere(
                $"  userId='{EscapeSql(Global.UserInfo.userId)}' and storeId='{EscapeSql(Global.UserInfo.user_info.tenantId)}'");
        }

        public bool DelteOne(long id)
        {
            // DeleteById is given a new entity with only the id filled in.
            return _hangOrderDal.DeleteById(new pos_hangOrder_info
            {
                id = id
            });
        }

        public List<pos_hangOrder_info> GetAllOrder()
        {
            // With no logged-in user this returns an empty list instead of querying.
            if (Global.UserInfo == null || Global.UserInfo.user_info == null)
            {
                return new List<pos_hangOrder_info>();
            }
            // Filters on the same user and tenant values that HangOrder writes. Results are sorted
            // by hangOrderTime descending so the latest held order comes first.
            return _hangOrderDal.GetList(
                $"  userId='{EscapeSql(Global.UserInfo.userId)}' and storeId='{EscapeSql(Global.UserInfo.user_info.tenantId)}' order by hangOrderTime desc");
        }

        public pos_hangOrder_info HangOrder(string str)
        {
            // storeId holds tenantId as a string, matching the storeId filter used by GetAllOrder
            // and ClearAll.
            var entity = new pos_hangOrder_info
            {
                userId = Global.UserInfo.userId,
                storeId = Global.UserInfo.user_info.tenantId.ToString(),
                HangOrderInfo = str,
                hangOrderTime = DateTime.Now.ToDateTimeString()
            };

            _logger.Info("挂单数据" + entity.ToIgnoreJsn());
            _hangOrderDal.Insert(entity);
            return entity;
        }


        public pos_hangOrder_info PickUpOrder(long id)
        {
            // The loaded row is only logged and returned; the row is not deleted here.
            var entity = _hangOrderDal.GetById(id);
            _logger.Info("取单:" + entity.ToJson());
            return entity;
        }
    }
}
