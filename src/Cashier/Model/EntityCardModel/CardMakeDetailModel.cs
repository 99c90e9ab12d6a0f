/*
 * Plain data shapes for one page of card-making detail records, with no logic of their own.
 * CardMakeDetailModel wraps the page: it holds the paging counters (current, size, total, pages),
 * the records list and a list of sort orders. Each DetailRecordsItem describes one card number
 * with its store, dates and send status. Each DetailOrdersItem pairs a column with its asc value.
 */
using System.Collections.Generic;

namespace Cashier.Model.EntityCardModel
{
    public class CardMakeDetailModel
    {
        public string countId { get; set; }
        public int current { get; set; }
        public string hitCount { get; set; }
        public int maxLimit { get; set; }
        public string optimizeCountSql { get; set; }
        /// <summary>
        /// records and orders stay null until assigned, because no constructor creates the lists.
        /// </summary>
        public List<DetailRecordsItem> records { get; set; }
        public string searchCount { get; set; }
        public int size { get; set; }
        public int total { get; set; }
        public List<DetailOrdersItem> orders { get; set; }
        public int pages { get; set; }
    }

    public class DetailOrdersItem
    {
        public string asc { get; set; }
        public string column { get; set; }
    }

    public class DetailRecordsItem
    {
        public string cardNo { get; set; }
        public string createDate { get; set; }
        public string expiryDate { get; set; }
        public long id { get; set; }
        public string memo { get; set; }
        public string sendDate { get; set; }
        public string sendStatus { get; set; }
        public long storeId { get; set; }
        public string storeName { get; set; }
    }
}
