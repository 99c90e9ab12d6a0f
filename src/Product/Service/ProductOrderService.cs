/*
 * Keeps held orders in the pos_product_OrderList table through DBHelper, with each row tagged by
 * the integer value of an OrderEnum business type. Registration inserts a row, GetAllOrder lists
 * one type's rows newest first, PickUpOrder deletes one row by id, and ClearUpOrder deletes all
 * rows of a type. Every method logs its SQL text only when ApplicationConfig.Debug.IsPrintSql is
 * set, and only after the statement has run.
 */
using System.Collections.Generic;
using Dapper;
using Product.Core.Interfaces;

using Infrastructure.Interfaces;
using Product.Data.Helper;
using Infrastructure.Enums;
using Infrastructure.DTO.Product;
using Cashier.Common.Config;

namespace Product.Service
{
    public class ProductOrderService : IProductOrderService
    {
        private readonly ILsLogger _logger;
        private readonly DBHelper _db;

        public ProductOrderService(
            ILsLogger logger,
            DBHelper db)
        {
            _logger = logger;
            _db = db;

        }

        /// <summary>
        /// 挂单
        /// </summary>
        /// <param name="orderEnum"></param>
        /// <param name="Value">模块名字</param>
        public void Registration(OrderEnum orderEnum, string Value)
        {
            // The enum goes into the SQL text as its integer while Value is bound as @Value from
            // the anonymous object; id and createDate are left to the table's defaults.
            var sql = $"INSERT INTO pos_product_OrderList " +
                $"(businessType, Value)" +
                $"VALUES ({(int)orderEnum},@Value)";
            _db.ExecuteNonQuery(sql, new { Value });
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("挂单:" + sql);
            }

        }
        /// <summary>
        /// 取单
        /// </summary>
        /// <param name="id"></param>
        public void PickUpOrder(long id)
        {
            // Picking up an order removes its row, so it no longer appears in GetAllOrder; an id
            // with no matching row deletes nothing.
            var sql = $"DELETE FROM pos_product_OrderList WHERE id = {id}";
            _db.ExecuteNonQuery(sql, null);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("取单:" + sql);
            }
        }

        /// <summary>
        /// 获取所有的挂单
        /// </summary>
        /// <param name="orderEnum"></param>
        /// <returns></returns>
        public List<ProductOrderDto> GetAllOrder(OrderEnum orderEnum)
        {
            // Sorting on createDate DESC puts the most recently held order first.
            var sql = $"select * from pos_product_OrderList where businessType={(int)orderEnum} ORDER BY createDate DESC";
            var res = _db.SelectList<ProductOrderDto>(sql, null);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("获取挂单列表:" + sql);
            }

            return res;
        }

        public void ClearUpOrder(OrderEnum orderEnum)
        {
            // Only rows of the given business type are removed, so held orders of other types
            // survive.
            var sql = $"DELETE FROM pos_product_OrderList where businessType = {(int)orderEnum}";
            _db.ExecuteNonQuery(sql, null);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("取单:" + sql);
            }
        }
    }
}
