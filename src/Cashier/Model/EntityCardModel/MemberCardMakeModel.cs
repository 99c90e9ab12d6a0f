/*
 * Data shapes for a paged query of card-making batches, with no logic. MemberCardMakeModel has the
 * same paging counters and sort list as the detail page. Each CardRecordsItem describes one batch:
 * its amount and point values, card medium, member level, how many cards were made and sent, and
 * its create and modify audit fields.
 */
using System.Collections.Generic;

namespace Cashier.Model.EntityCardModel
{
    /// <summary>
    /// 办卡查询
    /// </summary>
    public class MemberCardMakeModel
    {
        public string countId { get; set; }
        public int current { get; set; }
        public string hitCount { get; set; }
        public int maxLimit { get; set; }
        public string optimizeCountSql { get; set; }
        /// <summary>
        /// orders and records stay null until assigned, because no constructor creates the lists.
        /// </summary>
        public List<OrdersItem> orders { get; set; }
        public int pages { get; set; }
        public List<CardRecordsItem> records { get; set; }
        public string searchCount { get; set; }
        public int size { get; set; }
        public int total { get; set; }
    }
    public class OrdersItem
    {
        public string asc { get; set; }
        public string column { get; set; }
    }
    public class CardRecordsItem
    {
        public decimal amount { get; set; }
        public string cardMedia { get; set; }
        public string cardMediaName { get; set; }
        public string createDate { get; set; }
        public string createUser { get; set; }
        public long createUserId { get; set; }
        public string deleteFlag { get; set; }
        public string expiryDate { get; set; }
        public long id { get; set; }
        /// <summary>
        /// makingQuantity and sendQuantity are independent fields; nothing here keeps sendQuantity
        /// at or below makingQuantity.
        /// </summary>
        public int makingQuantity { get; set; }
        public string memo { get; set; }
        public string modifyDate { get; set; }
        public string modifyUser { get; set; }
        public long modifyUserId { get; set; }
        public decimal point { get; set; }
        public int sendQuantity { get; set; }
        public long tenantId { get; set; }
        public string memberLevelManage { get; set; }

        public long memberLevelId { get; set; }
    }
}
