/*
 * Keeps a per-spec learning counter in pos_product_ai and a one-time guide flag in
 * pos_product_dic, through DBHelper with SQL built by string interpolation. Each
 * AddOrUpdateAILearning overload reads the spec's row first, then updates it if found or inserts
 * it if not, so the row exists after the call. IsFirstGuideAI writes its flag row on the first
 * call, so only that call returns true.
 */
using Infrastructure.DTO.Product;
using Infrastructure.Interfaces;
using Mapster;
using Product.Core.Interfaces;
using Product.Data.Helper;

namespace Product.Service
{
    public class ProductAIService : IProductAIService
    {
        private readonly DBHelper _db;
        private readonly ILsLogger _logger;

        public ProductAIService(ILsLogger logger, DBHelper db)
        {
            _logger = logger;
            _db = db;
        }
        /// <summary>
        /// Overwrites learn with the given value; it does not add to it.
        /// </summary>
        public void AddOrUpdateAILearning(long specid, int learn)
        {
            var sql = $"SELECT * FROM pos_product_ai  ai WHERE  ai.specId={specid} ";
            var query = _db.SelectOne<ProductAIDto>(sql);
            if (query != null)
            {
                sql = $"UPDATE pos_product_ai SET learn={learn}  WHERE specId={specid} ";
                _db.ExecuteScalar(sql);
            }
            else
            {
                sql = $"INSERT INTO pos_product_ai (specid, learn)VALUES ({specid}, {learn}) ";
                _db.ExecuteScalar(sql);
            }
        }
        /// <summary>
        /// Adds one to the stored count, for example learn 3 becomes 4. A spec with no row starts
        /// at 1.
        /// </summary>
        public void AddOrUpdateAILearning(long specid)
        {
            var sql = $"SELECT * FROM pos_product_ai WHERE specId={specid}";
            var query = _db.SelectOne<ProductAIDto>(sql);
            if (query != null)
            {
                sql = $"UPDATE pos_product_ai SET learn={query.learn + 1} WHERE specId={specid}";
                _db.ExecuteScalar(sql);
            }
            else
            {
                sql = $"INSERT INTO pos_product_ai (specId, learn) VALUES ({specid}, 1)";
                _db.ExecuteScalar(sql);
            }
        }
        public bool IsFirstGuideAI()
        {
            var sql = $"SELECT * FROM pos_product_dic  WHERE Key='IsFirstGuideAi'";
            var query = _db.SelectOne<ProductDictionaryDto>(sql);
            if (query == null)
            {
                // The interpolated boolean renders as True, so the stored value is that text. Only
                // the row's presence is checked later.
                sql = $"INSERT INTO pos_product_dic (key, value)VALUES ('IsFirstGuideAi' , {true}) ";
                _db.ExecuteScalar(sql);
                return true;
            }
            return false;
        }
    }
}
