/*
 * Product lookups and upkeep for the cashier's local SQLite product tables, plus a few signed
 * calls to the cloud goods and tax services. Search methods assemble SQL text from shared pieces.
 * BuildTables or BuildTables_MultiSpec supply the joins, BuildQueryFields the columns, and
 * BuildSearchCondition the WHERE built from a ProductSearchParamDto; GetSelectProductBaseQuerySql
 * with GetSelectProductWhere is a second style used by the SelectProductModelDto lookups. Rows are
 * mapped through DBHelper, SetMasterInfo then fills slave products with their master's stock data,
 * and the PosProductModelDto overloads convert rows through ToPosProductModel. Tenant and store
 * ids come from Global.UserInfo on each call, and most queries are logged when
 * ApplicationConfig.Debug.IsPrintSql is on.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Product.Service.Http;
using Cashier.Common.Share;
using Product.Data.DAL;
using CsvHelper;
using Dapper;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.HardwareDevice;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.DTO.Response;
using Infrastructure.DTO.TaxCategories;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Mapster;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Product.Data;
using Product.Data.Helper;
using Product.Data.Sql;
using Product.Infrastructure.Security;
using Product.Model.Product;
using Product.Model.Request;
using Product.Model.Response;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Product.Service
{
    /// <summary>
    /// 商品服务
    /// </summary>
    public class ProductService : SignUtil, global::Infrastructure.Product.IProductService
    {
        private readonly DBHelper _db;
        /// <summary>
        /// Table access for secondary barcodes bound to a product. GetProductIdFromMultiCode reads
        /// it so that an exact keyword search can also match a secondary code.
        /// </summary>
        private readonly EntityBaseDAL<PosProductCode> _productCodeDal;
        /// <summary>
        /// Table access for pos_product_inscale rows. InsertScaleProducts writes them and
        /// DeleteScaleProducts clears them per balance id.
        /// </summary>
        private readonly EntityBaseDAL<PosProductInScale> _prodcutInScaleDal;
        private readonly ILsLogger _logger;

        private readonly ProductDetailInfoService _productDetailInfoService;

        const string InsertScaleProductSql = @"
        INSERT INTO pos_product_scale_product (
            balanceId, hotKey, scaleBarCode, barCode, steelyardCode, pName, categoryId, specId, puName, salePrice, vipPrice, expireDays, weightWay, coverImageAddress
        ) VALUES (
            @BalanceId, @HotKey, @ScaleBarCode, @BarCode, @SteelyardCode, @pName, @CategoryId, @SpecId, @puName, @SalePrice, @VipPrice, @ExpireDays, @WeightWay, @CoverImageAddress
        )";

        /// <summary>
        /// All collaborators are injected and stored read-only. The class keeps no per-call state;
        /// tenant, store and login data are read from Global.UserInfo each time.
        /// </summary>
        public ProductService(ILsLogger logger, DBHelper db,
            EntityBaseDAL<PosProductCode> productCodeDal,
            EntityBaseDAL<PosProductInScale> prodcutInBlanceDal,
            Product.Service.Http.HttpRequest httpRequest,
            ProductDetailInfoService productDetailInfoService)
        {
            _logger = logger;
            _db = db;
            _productCodeDal = productCodeDal;
            _prodcutInScaleDal = prodcutInBlanceDal;
            _productDetailInfoService = productDetailInfoService;
        }

        /// <summary>
        /// 获取搜索的总结果数量（用于初始化的时候）
        /// 弃用，一期版本之后 不需要使用
        /// </summary>
        /// <param name="searchParam"></param>
        /// <returns></returns>
        public int GetSearchCount(ProductSearchParamDto searchParam)
        {
            // The filters start with AND and are placed right after the INNER JOIN's ON clause, so
            // they narrow the join itself. For an inner join that has the same effect as filtering
            // in WHERE.
            string joinFilters = "";

            if (searchParam != null && searchParam.StockFlag != null)
            {
                joinFilters += " AND p.stockFlag = " + searchParam.StockFlag.Value.ToBoolInt();
            }

            if (searchParam != null && !string.IsNullOrEmpty(searchParam.StartDateTime))
            {
                joinFilters += " AND p.createDate >= '" + SqlHelper.Escape(searchParam.StartDateTime) + "'";
            }

            if (searchParam != null && !string.IsNullOrEmpty(searchParam.EndDateTime))
            {
                joinFilters += " AND p.createDate <= '" + SqlHelper.Escape(searchParam.EndDateTime) + "'";
            }
            // 分类
            if (searchParam != null && searchParam.CategoryId.IsNotNullAndEmpty())
            {
                // The category LEFT JOINs are added only when a category id is given, because
                // BuildCategoryFilterSql below refers to the p_category alias that these joins
                // introduce.
                joinFilters += @" LEFT JOIN product_category_relation pc_relation ON pc_relation.specId = ps.specId AND" +
                    "(pc_relation.dataStatus = '1' OR pc_relation.dataStatus = '0') LEFT JOIN pos_product_category p_category " +
                    " ON pc_relation.categoryId = p_category.id AND(p_category.dataStatus = '1' OR p_category.dataStatus = '0')";
            }
            var query = $@"select count(*) FROM pos_product_store_relation ps  
                         INNER JOIN pos_product p ON ps.productId = p.id {joinFilters}
                         where {GetProductSalableStatusCond("p")} and p.pStatus<>0 
                        and {BuildFilterTempProductSql("p")} ";

            // A category id of "0" keeps the joins but adds no category condition, so the count
            // covers every category.
            if (searchParam != null && searchParam.CategoryId.IsNotNullAndEmpty() && searchParam.CategoryId != "0")
            {
                query += " AND" + this.BuildCategoryFilterSql(searchParam.PcLevel, searchParam.CategoryId);
            }

            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("获取当前搜索的行数sql:" + query);
            }

            // The single count cell is converted with ToInt.
            return _db.ExecuteScalar(query).ToInt();
        }

        /// <summary>
        /// 通过参数分页搜索（需要获取总数）
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="searchParam">搜索参数</param>
        /// <param name="sortType">排序</param>
        /// <returns></returns>
        public List<ProductInfoDto> SearchProductsPaging(int pageSize, int pageIndex,
              ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow)
        {

            // The stopwatch only feeds the elapsed-time log after the query and has no effect on
            // results.
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // BuildSearchCondition returns the FROM/JOIN text and a WHERE that always begins with
            // WHERE, because it always adds fixed conditions. That is why the lines below can
            // append with a bare "and" or "AND".
            var (joins, where) = this.BuildSearchCondition(searchParam);
            // In NotSame mode, rows carrying the hidden barcode are dropped. Rows are then limited
            // to the logged-in tenant and store taken from Global.UserInfo.
            if (enumShow == EnumShowMode.NotSame)
            {
                where += " and barCode <>'666666'";// 隐藏商品 不显示条码为666666 的商品 
            }
            where += $" AND {"ps"}.tenantId={Global.UserInfo.user_info.tenantId} AND {"ps"}.storeId={Global.UserInfo.user_info.storeId} ";
            string fields = this.BuildQueryFields();

            string orderSql = "";
            // Sort codes 0 to 6 choose the ORDER BY. 0 is showNumber, then newest createDate
            // first; 1 and 2 are createDate ascending and descending; 3 and 4 are pinyinCode; 5
            // and 6 are salePrice. The sortType argument is not consulted.
            switch (searchParam.Sort)
            {
                case 0:
                    orderSql = "ps.showNumber DESC, p.createDate DESC";
                    break;
                case 1:
                    orderSql = "p.createDate ASC ";
                    break;
                case 2:
                    orderSql = "p.createDate DESC ";
                    break;
                case 3:
                    orderSql = "p.pinyinCode ASC ";
                    break;
                case 4:
                    orderSql = "p.pinyinCode DESC ";
                    break;
                case 5:
                    orderSql = "ps.salePrice ASC ";
                    break;
                case 6:
                    orderSql = "ps.salePrice DESC ";
                    break;
            }

            var limit = "";
            // A pageSize of -1 turns paging off. Otherwise the offset is (pageIndex-1)*pageSize,
            // so page 3 with size 20 skips 40 rows. A pageIndex of 0 gives -20, which Math.Max
            // clamps to 0.
            if (pageSize != -1)
            {
                var offset = (pageIndex - 1) * pageSize;
                limit = $"LIMIT {pageSize} OFFSET {Math.Max(offset, 0)}";
            }
            string queryStr = "";
            // Relative keyword search ranks rows before the chosen sort. matchingScore is 0 for an
            // exact name or mnemonic match, 1 for a mnemonic prefix, 2 for a name prefix and 99
            // otherwise. SQLite's like(X, Y) means Y LIKE X, so like('ab%', p.pName) tests whether
            // the name starts with ab.
            if (!string.IsNullOrEmpty(searchParam.Keyword)
                && searchParam.KeywordAccuracy == SearchAccuracy.Relative)
            {
                // 精确搜索
                orderSql = orderSql.IsNullOrEmpty() ? "" : "," + orderSql;
                // The comma is added in front only when a sort was chosen, so with no sort the
                // ORDER BY is matchingScore alone. Example: keyword milk with Sort 5 orders by
                // matchingScore asc, ps.salePrice ASC.
                orderSql = "matchingScore asc " + orderSql;
                // This escaped copy only feeds the ranking columns. Which rows match at all is
                // decided by the relative condition that BuildSearchCondition already put in the
                // WHERE.
                var mysql_escape_string = SqlHelper.Escape(searchParam.Keyword);
                queryStr = $@"SELECT 
	                case 
		                when ({"p"}.pName='{mysql_escape_string}' OR {"p"}.mnemonicCode='{mysql_escape_string}') THEN 0
		                when like('{mysql_escape_string}%', {"p"}.mnemonicCode) then 1
		                when like('{mysql_escape_string}%', {"p"}.pName) then 2
		                ELSE 99 end as matchingScore,
	               {fields} {joins} {where} order by {orderSql} {limit}";
            }
            else
            {
                queryStr = $"SELECT  {fields} {joins} {where} order by {orderSql} {limit}";
            }
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + queryStr);
            }
            // Columns map to ProductInfoDto by name, using the names and aliases from
            // BuildQueryFields.
            var res = _db.SelectList<ProductInfoDto>(queryStr);
            stopwatch.Stop();
            _logger.Info($"商品查询sql耗时：{stopwatch.ElapsedMilliseconds}ms");
            // Before returning, slave rows are filled with their master product's stock and unit
            // data.
            res = SetMasterInfo(res);
            return res;
        }

        /// <summary>
        /// Fills master-product fields on slave rows in place and returns the same list. Slave rows
        /// are those with specType SLAVE, plus packageType Slave rows when the inventory cache has
        /// AutoUnpack on. All masters load in one query, and each master row carries the
        /// SlaveSpecId that links it back to a result row.
        /// </summary>
        private List<ProductInfoDto> SetMasterInfo(List<ProductInfoDto> res)
        {

            // A null or empty list is returned unchanged, without a query.
            if (res != null && res.Any())
            {
                var slaveProducts = res.Where(x => x.specType == (int)ProductSpecType.SLAVE).Select(x => x.SpecId).ToList();

                if (Global.InventoryCache?.AutoUnpack == true)
                {
                    slaveProducts = res.Where(x => x.specType == (int)ProductSpecType.SLAVE || x.packageType == (int)ProductPackageType.Slave)
                        .Select(x => x.SpecId).ToList();
                }


                if (slaveProducts.Any())
                {
                    // 查询主品信息 并且组装
                    var products = this.QueryMProductBySlaveSpecIds(slaveProducts);
                    // QueryMProductBySlaveSpecIds returns null for an empty id string, which is
                    // why null is checked here.
                    if (products != null && products.Any())
                    {
                        foreach (var item in products)
                        {
                            // Each master row is matched to the first result row with that slave
                            // spec id. Further rows with the same spec id are not touched.
                            var first = res.Find(f => f.SpecId == item.SlaveSpecId);
                            first.MasterId = item.ProductId;
                            first.MasterSpecId = item.SpecId;
                            first.MasterOverSellFlag = item.overSellFlag;
                            first.MasterInvQuantity = item.invQuantity;
                            first.MasterPuName = item.puName;
                            // The slave's overSellFlag is derived from the master's stock and
                            // replaces the slave's own value. Master invQuantity 0 with
                            // overSellFlag "0" gives "0". Master invQuantity 5, or overSellFlag
                            // "1" at any stock level, gives "1".
                            if (item.invQuantity <= 0 && item.overSellFlag == "0")
                            {
                                first.overSellFlag = "0";
                            }
                            else
                            {
                                first.overSellFlag = "1";

                            }
                        }
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// 分页搜索商品信息
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="searchParam"></param>
        /// <param name="sortType"></param>
        /// <param name="enumShow"></param>
        /// <returns></returns>
        public Tuple<List<ProductInfoDto>, int> SearchProductsTotalPage(int pageSize, int pageIndex,
             ProductSearchParamDto searchParam, ProductSortType sortType,EnumShowMode enumShow)
        {
            // Builds the same search, sort and paging text as SearchProductsPaging, runs
            // SetMasterInfo on the page, and also returns a row count.
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            int total = 0;
            var (joins, where) = this.BuildSearchCondition(searchParam);

            if (enumShow == EnumShowMode.NotSame)
            {
                where += " and barCode <>'666666'";// 隐藏商品 不显示条码为666666 的商品 
            }
            string fields = this.BuildQueryFields();

            string orderSql = "";
            // Same sort-code mapping as SearchProductsPaging. 0 is showNumber then createDate
            // descending, and 1 to 6 are createDate, pinyinCode and salePrice in
            // ascending/descending pairs.
            switch (searchParam.Sort)
            {
                case 0:
                    orderSql = "ps.showNumber DESC, p.createDate DESC";
                    break;
                case 1:
                    orderSql = "p.createDate ASC ";
                    break;
                case 2:
                    orderSql = "p.createDate DESC ";
                    break;
                case 3:
                    orderSql = "p.pinyinCode ASC ";
                    break;
                case 4:
                    orderSql = "p.pinyinCode DESC ";
                    break;
                case 5:
                    orderSql = "ps.salePrice ASC ";
                    break;

                case 6:
                    orderSql = "ps.salePrice DESC ";
                    break;
            }

            var limit = "";
            // Paging follows the same rule as SearchProductsPaging: -1 means all rows, and a
            // negative offset is clamped to 0.
            if (pageSize != -1)
            {
                var offset = (pageIndex - 1) * pageSize;
                limit = $"LIMIT {pageSize} OFFSET {Math.Max(offset, 0)}";
            }
            string queryStr = "";
            if (!string.IsNullOrEmpty(searchParam.Keyword)
                && searchParam.KeywordAccuracy == SearchAccuracy.Relative)
            {
                // 精确搜索
                orderSql = orderSql.IsNullOrEmpty() ? "" : "," + orderSql;
                orderSql = "matchingScore asc " + orderSql;
                var mysql_escape_string = SqlHelper.Escape(searchParam.Keyword);
                queryStr = $@"SELECT 
	                case 
		                when ({"p"}.pName='{mysql_escape_string}' OR {"p"}.mnemonicCode='{mysql_escape_string}') THEN 0
		                when like('{mysql_escape_string}%', {"p"}.mnemonicCode) then 1
		                when like('{mysql_escape_string}%', {"p"}.pName) then 2
		                ELSE 99 end as matchingScore,
	               {fields} {joins} {where} order by {orderSql} {limit}";
            }
            else
            {
                queryStr = $"SELECT  {fields} {joins} {where} order by {orderSql} {limit}";
            }
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + queryStr);
            }
            var res = _db.SelectList<ProductInfoDto>(queryStr);
            stopwatch.Stop();
            _logger.Info($"商品查询sql耗时：{stopwatch.ElapsedMilliseconds}ms");
            res = SetMasterInfo(res);
            // The count runs only for page 1 and reuses the same joins and WHERE, without ORDER BY
            // or LIMIT. Later pages report 0, so callers must keep the total they got from the
            // first page.
            if (pageIndex == 1)
            {
                var countStr = $"SELECT count(*) {joins} {where} ";
                total = _db.SelectCount(countStr); ;
            }
            else
            {
                total = 0;
            }
            return Tuple.Create(res, total);
        }
        /// <summary>
        /// 通过参数分页搜索（需要获取总数）
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="searchParam">搜索参数</param>
        /// <param name="sortType">排序</param>
        public async Task<Tuple<List<ProductInfoDto>, int>> SearchProductsPagingAsync(bool isFirst, int pageSize, int pageIndex,
              ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow)
        {

            // Async variant. Here the caller's isFirst flag, not pageIndex, decides whether the
            // total is counted.
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();

            int total = 0;
            // 查询商品是否有绑定条码
            searchParam.IsQueryProductCode = true;
            // IsQueryProductCode was just set on the caller's own object. BuildSearchCondition's
            // relative match therefore also searches pos_product_code barcodes, and the flag stays
            // set on that object after this call.
            var (joins, where) = this.BuildSearchCondition(searchParam);
            if (enumShow == EnumShowMode.NotSame)
            {
                where += " and p.barCode <>'666666'";// 隐藏商品 不显示条码为666666 的商品 
            }
            where += $" AND {"ps"}.tenantId={Global.UserInfo.user_info.tenantId} AND {"ps"}.storeId={Global.UserInfo.user_info.storeId} ";

            string fields = this.BuildQueryFields();

            string sortSql = "", orderSql = "";
            // sortSql names the sort columns without a direction, so the keyword branch can select
            // them as extra fields. orderSql carries the direction.
            switch (searchParam.Sort)
            {
                case 0:
                    sortSql = "ps.showNumber, p.createDate";
                    orderSql = "ps.showNumber DESC, p.createDate DESC";
                    break;
                case 1:
                    sortSql = "p.createDate";
                    orderSql = "p.createDate ASC ";
                    break;
                case 2:
                    sortSql = "p.createDate";
                    orderSql = "p.createDate DESC ";
                    break;
                case 3:
                    sortSql = "p.pinyinCode";
                    orderSql = "p.pinyinCode ASC ";
                    break;
                case 4:
                    sortSql = "p.pinyinCode";
                    orderSql = "p.pinyinCode DESC ";
                    break;
                case 5:
                    sortSql = "ps.salePrice";
                    orderSql = "ps.salePrice ASC ";
                    break;
                case 6:
                    sortSql = "ps.salePrice";
                    orderSql = "ps.salePrice DESC ";
                    break;
            }

            var limit = "";
            if (pageSize != -1)
            {
                var offset = (pageIndex - 1) * pageSize;
                limit = $"LIMIT {pageSize} OFFSET {Math.Max(offset, 0)}";
            }
            string queryStr = "";
            if (!string.IsNullOrEmpty(searchParam.Keyword)
                && searchParam.KeywordAccuracy == SearchAccuracy.Relative)
            {
                // In the relative branch, a LEFT JOIN on pos_product_code rows whose barcode
                // starts with the keyword exposes that code's product and spec ids as pcode_PId
                // and pcode_SpeId.
                var mysql_escape_string = SqlHelper.Escape(searchParam.Keyword);
                var left = $" left join pos_product_code {"p_code"} ON {"p"}.id = {"p_code"}.productId "
                    + $" AND p_code.dataStatus = '1' AND p_code.barCode LIKE '{mysql_escape_string}%' ";
                // appField begins with a comma because it follows directly after the last column
                // from BuildQueryFields.
                var appField = $" ,{"p_code"}.productId AS pcode_PId,{"p_code"}.specId AS pcode_SpeId,{sortSql} ";
                // 精确搜索
                orderSql = orderSql.IsNullOrEmpty() ? "" : "," + orderSql;
                orderSql = "matchingScore asc " + orderSql;
                queryStr = $@"SELECT 
                         case 
                          when ({"p"}.pName='{mysql_escape_string}' OR {"p"}.mnemonicCode='{mysql_escape_string}') THEN 0
                          when like('{mysql_escape_string}%', {"p"}.mnemonicCode) then 1
                          when like('{mysql_escape_string}%', {"p"}.pName) then 2
                          ELSE 99 end as matchingScore,
                    {fields} {appField}{joins} {left} {where} order by {orderSql} {limit}";
            }
            else
            {
                queryStr = $"SELECT  {fields} {joins} {where} order by {orderSql} {limit}";
            }
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + queryStr);
            }

            // Unlike the synchronous search, this method does not call SetMasterInfo itself. The
            // PosProductModelDto overload does that after awaiting.
            var res = await _db.SelectListAsync<ProductInfoDto>(queryStr);
            stopwatch.Stop();
            _logger.Info($"商品查询sql耗时：{stopwatch.ElapsedMilliseconds}ms");

            // The count uses the synchronous SelectCount after the async list query has finished.
            if (isFirst)
            {
                var countStr = $"SELECT count(*) {joins} {where} ";
                total = _db.SelectCount(countStr); ;
            }
            else
            {
                total = 0;
            }


            return Tuple.Create(res, total);
        }

        /// <summary>
        /// 根据商品id和搜索参数获取商品
        /// </summary>
        /// <param name="productIds">商品活动中需要的商品id</param>
        /// <param name="searchParam">搜索参数</param>
        public List<ProductInfoDto> GetProductsByProductIdAndFilter(IEnumerable<long> productIds, ProductSearchParamDto searchParam)
        {
            // A null or empty id list returns an empty list without touching the database.
            if (productIds.IsNullOrEmpty()){
                return new List<ProductInfoDto>();
            }

            var (joins, where) = this.BuildSearchCondition(searchParam);
            where += " and barCode <>'666666'";// 隐藏商品 不显示条码为666666 的商品 
            where += " AND p.id IN @ProductIds";

            var query = $"SELECT {this.BuildQueryFields()} {joins} {where}";

            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("当前执行sql:" + query);
            }


            // The id list is passed as a parameter, so the helper binds @ProductIds as a list and
            // the ids are not pasted into the text. The hidden barcode is always excluded here,
            // whatever the show mode.
            return _db.SelectList<ProductInfoDto>(query, new { ProductIds = productIds });
        }

        /// <summary>
        /// 根据条形码获取
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public List<ProductInfoDto> GetProductsByBarcode(string barcode)
        {
            // Besides matching the barcode, a row must either sit in a PcType 0 category or carry
            // one of the two barcodes that BuildFilterTempProductSql excludes elsewhere. Those two
            // are let through whatever their category is.
            string sql = $"select {BuildQueryFields()} {BuildTables(0)} where barCode=@Barcode and ({"p_category"}.PcType=0 or barCode in('999999','999998'))  and {SqlConditions.GetProductSalableStatusCond("p")} ";
            // The result is a list, so every joined store, spec or category row with this barcode
            // comes back.
            var res = _db.SelectList<ProductInfoDto>(sql, new { Barcode = barcode });

            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("当前执行sql:" + sql);
            }

            return res;
        }

        /// <summary>
        /// Each barcode is escaped and single-quoted into a comma list; A1 and B2 give 'A1','B2'.
        /// Only products with pStatus 1 or 4 are returned, the same values
        /// GetProductSalableStatusCond uses.
        /// </summary>
        public List<ProductInfoDto> GetTemporaryProduct(IEnumerable<string> barcodes)
        {
            string condition = null;
            foreach (var code in barcodes)
            {
                if (!string.IsNullOrEmpty(condition))
                {
                    condition += ",";
                }
                condition += "'" + SqlHelper.Escape(code) + "'";
            }

            var sql = "SELECT ps.productId,pName,p.barCode,p_unit.puName FROM pos_product_store_relation ps\r\n\t" +
                 "INNER JOIN pos_product p ON ps.productId = p.id\r\n\tLEFT JOIN pos_product_unit p_unit ON p.unitId = p_unit.id \r\n\t" +
                 "AND p_unit.dataStatus = '1' WHERE barCode IN (" + condition + ") AND p.pStatus IN ( 1, 4 )";
            var res = _db.SelectList<ProductInfoDto>(sql);

            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("当前执行sql:" + sql);
            }

            return res;
        }

        public ProductInfoDto GetProductInfoDto(string barcode)
        {
            // Scoped to the current store by storeId only. The status test passes when either the
            // store relation or the product is not at 99. SELECT * fills whatever ProductInfoDto
            // properties share a column name.
            var query = $@"select * from pos_product_store_relation ppsr join pos_product p on ppsr.productId = p.id 
                where ppsr.storeId={Global.UserInfo.user_info.storeId} and (ppsr.spStatus !=99 or p.pStatus !=99) and p.barCode=@Barcode; ";
            return _db.SelectOne<ProductInfoDto>(query, new { Barcode = barcode });
        }

        /// <summary>
        /// 商品是否是生效的商品状态
        /// </summary>
        /// <returns></returns>
        public string GetProductSalableStatusCond(string tableAlias = "")
        {
            // Builds the salable-status predicate, pStatus 1 or 4, prefixed with the alias when
            // one is given. "p" gives "p.pStatus in (1,4)" and no alias gives "pStatus in (1,4)".
            if (!tableAlias.IsNullOrEmpty())
            {
                return tableAlias + ".pStatus in (1,4)";
            }
            return "pStatus in (1,4)";
        }

        public long GetProductIdFromMultiCode(string code)
        {
            // An empty code returns 0 without a query. 0 also means that no code row with
            // dataStatus 1 matched, and callers treat it as "no product".
            if (code.IsNullOrEmpty())
            {
                return 0;
            }
            var codeEntity = _productCodeDal.GetByWhere($"barcode='{SqlHelper.Escape(code)}' and dataStatus=1");
            return codeEntity?.ProductId ?? 0;

        }

        /// <summary>
        /// 通过产品规格id获取商品
        /// </summary>
        /// <param name="specId"></param>
        /// <returns></returns>
        public ProductInfoDto GetProductBySpec(long specId)
        {
            // Uses the BuildTables joins and requires a salable product in a PcType 0 category.
            // The single row for the spec id comes back through SelectOne.
            string fields = this.BuildQueryFields();
            string table = this.BuildTables(0);
            var query = $"select {fields} {table} where {GetProductSalableStatusCond("p")} and {"p_category"}.PcType=0 and {"ps"}.specId={specId}";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + query);
            }

            return _db.SelectOne<ProductInfoDto>(query);
        }
        /// <summary>
        /// 批量获取商品
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public List<ProductInfoDto> GetProductByIds(IEnumerable<long> ids)
        {
            // The ids are store spec ids, not product ids. ToCommaSeparatedString joins them into
            // the IN list.
            string fields = this.BuildQueryFields();
            string table = this.BuildTables(0);

            var query = $"select {fields} {table} where {GetProductSalableStatusCond("p")}  and {"p_category"}.PcType=0 " +
                $"and {"ps"}.specId in ({ids.ToCommaSeparatedString()})";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("批量获取商品sql:" + query);
            }
            return _db.SelectList<ProductInfoDto>(query);
        }

        /// <summary>
        /// 标签打印按搜索文字、修改时间、分类分页查询商品。分类Id 含其下级分类，0（“全部”）不限分类；
        /// 时间为 DateTime 能解析的任意格式文字，按 yyyy-MM-dd HH:mm:ss 与 ps.modifyDate 比较
        /// </summary>
        public List<ProductInfoDto> SearchProductByList(ProductSearchRequestDto request, out int totalPages)
        {
            // All conditions are joined with AND. Tenant, store, times, keyword, categories and
            // paging are bound parameters in one DynamicParameters object, shared by the count
            // query and the page query.
            var whereList = new List<string>
            {
                "p.pStatus <> 99",
                "p.barCode NOT IN ( '999999', '999998')",
                "ps.spStatus = 1",
                "p_category.PcType = 0",
                GetProductSalableStatusCond("p"),
                "ps.tenantId = @TenantId",
                "ps.storeId = @StoreId"
            };
            var param = new DynamicParameters();
            param.Add("TenantId", Global.UserInfo.user_info.tenantId);
            param.Add("StoreId", Global.UserInfo.user_info.storeId);

            // A time that DateTime.TryParse rejects is ignored rather than raising an error. A
            // parsed time is rewritten as yyyy-MM-dd HH:mm:ss text, so the text comparison with
            // modifyDate lines up whatever format the caller typed.
            if (DateTime.TryParse(request.GreaterTime, out DateTime greaterTime))
            {
                whereList.Add("ps.modifyDate >= @GreaterTime");
                param.Add("GreaterTime", greaterTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            if (DateTime.TryParse(request.LessTime, out DateTime lessTime))
            {
                whereList.Add("ps.modifyDate <= @LessTime");
                param.Add("LessTime", lessTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            // The trimmed keyword is wrapped as %keyword%, so it matches anywhere in the barcode,
            // name, mnemonic or pinyin code.
            if (!string.IsNullOrWhiteSpace(request.Keyword))
            {
                whereList.Add("(p.barCode LIKE @Keyword OR p.pName LIKE @Keyword OR p.mnemonicCode LIKE @Keyword OR p.pinyinCode LIKE @Keyword)");
                param.Add("Keyword", $"%{request.Keyword.Trim()}%");
            }

            // Category id 0 ("all") is removed, and if no ids remain no category filter is added.
            // Each listed id matches its own category or a direct child through parentId; the
            // match goes one level deep only.
            var categoryIds = request.ProductCategoryIds?.Where(x => x != 0).ToList();
            if (categoryIds.IsNotNullAndEmpty())
            {
                whereList.Add("(p_category.id IN @CategoryIds OR p_category.parentId IN @CategoryIds)");
                param.Add("CategoryIds", categoryIds);
            }

            string joins = this.BuildTables(0);
            string where = "WHERE " + string.Join(" AND ", whereList);

            var limit = "";
            // A PageSize of 0 or less returns every row. With PageIndex 2 and PageSize 50 the
            // offset is 50; PageIndex 0 clamps to 0.
            if (request.PageSize > 0)
            {
                limit = "LIMIT @PageSize OFFSET @Offset";
                param.Add("PageSize", request.PageSize);
                param.Add("Offset", Math.Max((request.PageIndex - 1) * request.PageSize, 0));
            }
            var query = $"SELECT {this.BuildQueryFields()} {joins} {where} ORDER BY ps.modifyDate DESC {limit}";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("标签打印商品查询sql:" + query);
            }

            // The count shares joins, WHERE and parameters with the page query, so the two agree.
            // totalPages rounds up: 45 rows at 20 per page gives (45+19)/20 = 3. With no paging it
            // is 1 when any row exists, otherwise 0.
            int total = _db.SelectOne<int>($"SELECT count(*) {joins} {where}", param);
            totalPages = request.PageSize > 0 ? (total + request.PageSize - 1) / request.PageSize : (total > 0 ? 1 : 0);
            return _db.SelectList<ProductInfoDto>(query, param);
        }

        /// <summary>
        /// 批量添加秤内商品
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns> 
        public async Task<bool> BatchAddScaleProducts(List<ScaleBarProductItemDTO> products)
        {

            // Null or empty input counts as success and makes no database call. Any exception from
            // the batch insert is logged and reported as false instead of being thrown.
            if (products == null || products.Count == 0)
                return true;

            try
            {
                await _db.ExecuteBatchAsync(InsertScaleProductSql, products);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"批量添加秤内商品失败");
                return false;
            }
        }

        /// <summary>
        /// 保存秤内商品（事务更新：先删除旧商品，再插入新商品）
        /// </summary>
        public async Task<bool> SaveScaleProducts(long balanceId, List<ScaleBarProductItemDTO> products)
        {
            // An empty list returns true before the delete runs, so this method never clears a
            // scale; RemoveAllScaleProducts does that.
            if (products == null || products.Count == 0)
                return true;

            try
            {
                // The delete and every insert run inside one transaction callback, so a failing
                // insert also undoes the delete and the scale keeps its previous items.
                await _db.ExecuteTransactionAsync(() =>
                {
                    _db.ExecuteNonQueryTransaction(
                        "delete from pos_product_scale_product where balanceId=@BalanceId",
                        new { BalanceId = balanceId });

                    foreach (var item in products)
                    {
                        // Null entries are skipped instead of failing the whole save.
                        if (item == null)
                            continue;
                        _db.ExecuteNonQueryTransaction(InsertScaleProductSql, item);
                    }

                    return Task.CompletedTask;
                });

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"保存秤内商品失败（已回滚，秤上原有商品保持不变）");
                return false;
            }
        }

        public List<ScaleBarProductItemDTO> GetAllScaleBarProducts(long balanceId)
        {
            // The left joins let an item with no active store price, extra row or unit still come
            // back with those fields empty. Items whose product is at status 99 or whose spec has
            // psStatus 0 are dropped.
            var sql = @"
SELECT
    sp.balanceId,
    sp.hotKey,
    sp.specId,

    p.pName,
    p.steelyardCode,
    p.barCode,
    p.weightWay,

    storeRel.salePrice,
    storeRel.vipPrice,

    extra.scaleBarCode,

    unit.puName

FROM pos_product_scale_product sp
INNER JOIN pos_product_spec spec ON sp.specId = spec.id
INNER JOIN pos_product p ON spec.productId = p.id

LEFT JOIN pos_product_store_relation storeRel
    ON spec.id = storeRel.specId 
    AND p.tenantId = storeRel.tenantId
    AND storeRel.spStatus = 1

LEFT JOIN pos_product_extra extra
    ON spec.id = extra.specId 
    AND p.tenantId = extra.tenantId

LEFT JOIN pos_product_unit unit
    ON p.unitId = unit.id 
    AND p.tenantId = unit.tenantId

WHERE sp.balanceId = @BalanceId
AND p.pStatus <> 99
AND spec.psStatus <> 0;
";
            var result = _db.SelectList<ScaleBarProductItemDTO>(sql, new { BalanceId = balanceId });
            // A null list from the helper becomes an empty list, so callers can iterate without
            // checking.
            return result ?? new List<ScaleBarProductItemDTO>();
        }

        /// <summary>
        /// 通过机型id删除所有秤内商品
        /// </summary>
        /// <param name="balanceId"></param>
        /// <returns></returns>
        public bool RemoveAllScaleProducts(long balanceId)
        {
            // Returns false when the balance had no rows, not only when the delete fails.
            var sql = $"delete from pos_product_scale_product where balanceId={balanceId}";
            return _db.ExecuteNonQuery(sql) > 0;
        }

        public bool IsExistScaleProduct(long balanceId)
        {
            // Any row for the balance id makes the result true.
            var sql = $"select count(1) from pos_product_scale_product where balanceId={balanceId}";
            return _db.ExecuteScalar<int>(sql) > 0;
        }

        /// <summary>
        /// 根据barcode listt 获得对应的商品列表
        /// </summary>
        /// <returns></returns>
        public List<ProductInfoDto> GetProductsByProductIds(string productIds)
        {
            // productIds must be a ready comma list; it is pasted into IN. Only weightWay 1 or 2,
            // pStatus 1 or 3 and PcType 0 rows in the current tenant and store are kept. The CASE
            // column keeps expireDays only when it equals 1, so 1 stays 1 and 30 becomes -1.
            var query = @"SELECT p.id,p.barCode,p.pName,p.steelyardCode,p.unitId,pu.puName,psr.salePrice,psr.vipPrice,pe.expireDays, pcr.categoryId,p.weightWay,
				CASE WHEN pe.expireDays = 1 THEN expireDays ELSE -1 END as expireDays,
				pe.barcodeLabel,psr.specId as SpecId
				from pos_product_store_relation psr 
				join pos_product p on  psr.productId = p.id
                left join product_category_relation pcr on pcr.specId = psr.specId and pcr.dataStatus!=99
                left join pos_product_category pc on pcr.categoryId = pc.id and pc.dataStatus!=99
				left join pos_product_unit pu on p.unitId = pu.id and pu.dataStatus!=99
				left join pos_product_extra pe on p.id = pe.productId   
				left join pos_product_spec pps on psr.specId = pps.id			 
                where psr.tenantId=" + Global.UserInfo.user_info.tenantId + " AND pc.PcType=0 AND psr.storeId=" + Global.UserInfo.user_info.storeId +
                $" and p.pStatus in (1,3) AND p.weightWay IN (1,2)  AND p.id in ({productIds});";

            var res = _db.SelectList<ProductInfoDto>(query);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("sql:" + query);
            }
            return res;
        }

        /// <summary>
        /// 将商品导入到电子称种
        /// </summary>
        /// <param name="posProductInBalanceDto"></param>
        public bool InsertScaleProducts(PosProductInBalanceDto posProductInBalanceDto)
        {
            // The DTO is copied field by field into the entity. vipPrice falls back to salePrice
            // when it has no value, and validDays is cast to decimal.
            PosProductInScale posProductInBalance = new()
            {
                Id = posProductInBalanceDto.id,
                BalanceId = posProductInBalanceDto.balanceId,
                HotKey = posProductInBalanceDto.hotKey,
                ProductBarCode = posProductInBalanceDto.productBarCode,
                InBalanceCode = posProductInBalanceDto.inBalanceCode,
                ProdtceName = posProductInBalanceDto.prodtceName,
                ProductUnit = posProductInBalanceDto.productUnit,
                ProductUnitId = posProductInBalanceDto.productUnitId,
                SalePrice = posProductInBalanceDto.salePrice,
                VipPrice = posProductInBalanceDto.vipPrice == null ? posProductInBalanceDto.salePrice : (decimal)posProductInBalanceDto.vipPrice,
                ProductCatorgryId = posProductInBalanceDto.productCatorgryId,
                ProductId = posProductInBalanceDto.productId,
                ValidDays = (decimal)posProductInBalanceDto.validDays,
                WeightWay = posProductInBalanceDto.weightWay,
                DeleteFlag = posProductInBalanceDto.deleteFlag,
                CoverImageAddress = posProductInBalanceDto.coverImageAddress,
            };
            // Returns the DAL's insert result unchanged.
            return _prodcutInScaleDal.Insert(posProductInBalance);
        }
        /// <summary>
        /// 通过机型id 删除所有数据
        /// </summary>
        /// <param name="balanceId"></param>
        public bool DeleteScaleProducts(long balanceId)
        {
            // Removes every pos_product_inscale row for the balance through the DAL's condition
            // object.
            return _prodcutInScaleDal.DeleteByCondition(new { BalanceId = balanceId });
        }
        /// <summary>
        /// 通过机型id  获取旧的返回对象
        /// </summary>
        /// <param name="balanceId"></param>
        /// <returns></returns>
        public List<long> GetOldBarcodeScaleIdsByBalanceId(long balanceId)
        {
            // Returns the store spec ids of products listed in pos_product_inscale for this
            // balance. Only weighing products (weightWay 1 or 2) that are salable in the current
            // tenant and store are included.
            var query = $@"SELECT psr.specId as SpecId
			 from pos_product_store_relation psr
			 join pos_product p on psr.productId = p.id
			 join pos_product_inscale b on p.id = b.productId
			 left join pos_product_unit pu on p.unitId = pu.id
			 left join pos_product_extra pe on p.id = pe.productId   
			 left join pos_product_spec pps on psr.specId = pps.id			 
                where psr.tenantId={Global.UserInfo.user_info.tenantId} AND psr.storeId={Global.UserInfo.user_info.storeId} and {SqlConditions.GetProductSalableStatusCond("p")} 
                AND p.weightWay IN (1,2)  AND b.balanceId={balanceId};";

            var res = _db.SelectList<long>(query);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("sql:" + query);
            }
            return res;
        }

        //转换请求过来获取，后续可以直接插入到PosProductInBalanceDto，提交时可直接获取，减少计算量
        public List<PosProductInBalanceDto> GetBarcodeScaleProdutsByBalanceId(long balanceId)
        {
            // The column aliases, such as productCatorgryId, prodtceName and labelNo, match the
            // PosProductInBalanceDto property names as spelled, and the mapping depends on that.
            // ValidDays uses the same CASE as elsewhere: 1 stays 1, and any other value becomes
            // -1.
            var query = $@"SELECT b.id,b.balanceId,b.hotKey,b.inBalanceCode,b.productId,
             pcr.categoryId AS productCatorgryId,p.weightWay,p.barCode AS productBarCode,p.pName AS prodtceName,p.unitId AS productUnitId,p.coverImageAddress,
			 pu.puName AS productUnit,
			 psr.salePrice,psr.vipPrice,psr.specId as SpecId,
			 pe.expireDays,CASE WHEN pe.expireDays = 1 THEN expireDays ELSE -1 END AS ValidDays,pe.barcodeLabel as labelNo
			 from pos_product_store_relation psr
			 join pos_product p on psr.productId = p.id
			 join pos_product_inscale b on p.id = b.productId
             left join product_category_relation pcr on pcr.specId = psr.specId and pcr.dataStatus!=99
             left join pos_product_category pc on pcr.categoryId = pc.id and pc.dataStatus!=99
			 left join pos_product_unit pu on p.unitId = pu.id and pu.dataStatus!=99
			 left join pos_product_extra pe on p.id = pe.productId   
			 left join pos_product_spec pps on psr.specId = pps.id			 
                where psr.tenantId={Global.UserInfo.user_info.tenantId} AND psr.storeId={Global.UserInfo.user_info.storeId} AND pc.PcType=0 and {SqlConditions.GetProductSalableStatusCond("p")} 
                AND p.weightWay IN (1,2)  AND b.balanceId={balanceId};";

            var res = _db.SelectList<PosProductInBalanceDto>(query);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("sql:" + query);
            }
            return res;
        }

        /// <summary>
        /// 获取称上的所有商品（特殊字段）
        /// </summary>
        /// <param name="balanceId"></param>
        /// <returns></returns>
        public List<ScaleProductDto> GetScaleProductsWithSpecial(long balanceId)
        {
            // Reads the same scale membership as GetBarcodeScaleProdutsByBalanceId but without the
            // category join, and maps to ScaleProductDto. PluCode comes from inBalanceCode,
            // salePrice fills both UnitPrice and OriginalPrice, and the brackets quote Name as an
            // identifier.
            var query = $@"SELECT b.hotKey AS HotKey,b.inBalanceCode AS PluCode,b.productId,
                p.barCode,p.pName AS [Name],p.weightWay,p.mnemonicCode,p.modifyDate AS ModifyDate,
                pu.puName AS UnitName,
                psr.salePrice AS UnitPrice,psr.specId as SpecId,psr.salePrice AS OriginalPrice,psr.vipPrice,
                CASE WHEN pe.expireDays = 1 THEN expireDays ELSE -1 END AS ValidDays,
                pe.barcodeLabel as labelNo 
                from pos_product_store_relation psr
			    join pos_product p on psr.productId = p.id
			    join pos_product_inscale b on p.id = b.productId
			    left join pos_product_unit pu on p.unitId = pu.id
			    left join pos_product_extra pe on p.id = pe.productId   
			    left join pos_product_spec pps on psr.specId = pps.id			
                WHERE psr.tenantId={Global.UserInfo.user_info.tenantId} AND psr.storeId={Global.UserInfo.user_info.storeId} and {SqlConditions.GetProductSalableStatusCond("p")} 
                AND p.weightWay IN (1,2) 
                AND b.balanceId={balanceId}";

            var res = _db.SelectList<ScaleProductDto>(query);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("sql:" + query);
            }
            return res;
        }

        /// <summary>
        /// 获得BarcodeScaleProduts 通过SpecId 
        /// </summary>
        public List<StringIdCountItemDto> GetStringIdCountItemList(string sql)
        {
            // Runs the caller's SQL text as given and maps the rows to StringIdCountItemDto.
            return _db.SelectList<StringIdCountItemDto>(sql);
        }

        /// <summary>
        /// 根据productId 查询ScaleProducts
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public List<ScaleProductDto> GetScaleProductsWithSpecialNew(string productIds)
        {
            // Same columns as GetScaleProductsWithSpecial but selected by a pasted product id
            // list. pos_product_inscale is not joined, so no hot key or PLU code is returned.
            var query = $@"SELECT p.id as ProductId,
                p.barCode,p.pName AS [Name],p.weightWay,p.mnemonicCode,p.modifyDate AS ModifyDate,
                pu.puName AS UnitName,
                psr.salePrice AS UnitPrice,psr.specId as SpecId,psr.salePrice AS OriginalPrice,psr.vipPrice,
                CASE WHEN pe.expireDays = 1 THEN expireDays ELSE -1 END AS ValidDays,
                pe.barcodeLabel as labelNo 
                from pos_product_store_relation psr
			    join pos_product p on psr.productId = p.id
			    left join pos_product_unit pu on p.unitId = pu.id
			    left join pos_product_extra pe on p.id = pe.productId   
			    left join pos_product_spec pps on psr.specId = pps.id			
                WHERE psr.tenantId={Global.UserInfo.user_info.tenantId} AND psr.storeId={Global.UserInfo.user_info.storeId} and {SqlConditions.GetProductSalableStatusCond("p")} 
                AND p.weightWay IN (1,2) 
                AND p.id in({productIds})";

            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("sql:" + query);
            }
            return _db.SelectList<ScaleProductDto>(query);
        }

        /// <summary>
        /// Turns a ProductSearchParamDto into join text and a WHERE clause. Status-99 products, the
        /// two reserved barcodes and store relations not at spStatus 1 are always filtered out, so
        /// the WHERE is never empty. Every other filter is added only when its parameter is set,
        /// and all filters are joined with AND.
        /// </summary>
        private (string, string) BuildSearchCondition(ProductSearchParamDto searchParam)
        {
            var tableList = new List<string>();
            var whereList = new List<string>();
            // The pcType argument does not change the text BuildTables returns; PcType only
            // matters in the condition further down.
            string tableJoin = this.BuildTables(searchParam.PcType);
            tableList.Add(tableJoin);

            whereList.Add("p.pStatus <> 99");
            whereList.Add("p.barCode NOT IN ( '999999', '999998')");
            whereList.Add("ps.spStatus = 1");
            // WeightOrCount only takes effect together with FilterCombination. true keeps
            // weightWay 1 or 2, while false adds 1=1, which filters nothing.
            if (searchParam.WeightOrCount != null)
            {
                if (searchParam.FilterCombination)
                {
                    whereList.Add(searchParam.WeightOrCount.Value ? "p.weightWay IN (1,2)" : "1=1");
                }
            }
            // IsWeightWay true asks for weighing goods; outside FilterCombination, products with
            // slaveProductType '11' also count. false asks for counted goods: pType 0 alone under
            // FilterCombination, otherwise pType 0 with weightWay 0, or pType 2 with
            // slaveProductType '0'.
            if (searchParam.IsWeightWay.HasValue)
            {
                if (searchParam.IsWeightWay == true)
                {
                    if(searchParam.FilterCombination)
                    {
                        whereList.Add(" p.weightWay = 1 ");
                    }
                    else
                    {
                        //称重商品，隔离包商品
                        whereList.Add(" (p.weightWay = 1 or p.slaveProductType ='11') ");
                    }

                }
                else
                {
                    if (searchParam.FilterCombination)
                    {
                        whereList.Add(" p.pType = 0  ");
                    }
                    else
                    {
                        whereList.Add(" ((p.pType = 0  and p.weightWay = 0) or ( p.pType = 2 and p.slaveProductType ='0')) ");
                    }

                }
            }
            // Narrows the result to pStatus 1 or 4 on top of the fixed "not 99" rule.
            if (searchParam.OnlySalableStatus)
            {
                whereList.Add(GetProductSalableStatusCond("p"));
            }

            // PcType 1 matches the category id directly on the relation table. Any other value
            // requires a PcType 0 category. The CategoryId filter further down applies in both
            // cases.
            if (searchParam.PcType == 1)
            {
                whereList.Add($"pc_relation.categoryId = '{SqlHelper.Escape(searchParam.CategoryId)}'");
            }
            else
            {
                whereList.Add("p_category.PcType = 0");
            }
            //是否只搜索可采购的商品
            if (searchParam.OnlyPurchasable)
            {
                // "Purchasable" means the product's spStatus is 1 or 5.
                whereList.Add("p.spStatus IN (1,5) ");
            }
            // FilterCombination also removes pType 2 products. That is why the weight branches
            // above leave out the pType 2 alternative in this mode.
            if (searchParam.FilterCombination)
            {

                //商品过滤为组合商品
                whereList.Add("p.pType != 2");
            }


            if (searchParam.StockFlag != null)
            {

                // A stock flag that is not set skips this filter, so stocked and unstocked
                // products both match.
                whereList.Add($"p.stockFlag = {searchParam.StockFlag.Value.ToBoolInt()}");
            }

            // 分类
            if (!string.IsNullOrEmpty(searchParam.CategoryId) && searchParam.CategoryId != "0")
            {
                // Category id 0 means all categories. PcLevel 1 also takes in direct children, as
                // described at BuildCategoryFilterSql.
                whereList.Add(BuildCategoryFilterSql(searchParam.PcLevel, searchParam.CategoryId));
            }

            // Brand and supplier ids of 0 or less mean no filter. The brand test goes through the
            // p_b join, so products without an active brand row never match a brand id.
            if (searchParam.BrandId > 0)
            {
                //品牌
                whereList.Add($"p_b.id = {searchParam.BrandId}");
            }

            if (searchParam.SupplierId > 0)
            {
                //供应商
                whereList.Add($"p.supplierId = {searchParam.SupplierId}");
            }

            // 特殊规格筛选
            if (searchParam.SpecIds != null && searchParam.SpecIds.Any())
            {
                // Spec ids are pasted as a comma list and tested against the p_spec join, which
                // only holds specs with psStatus 1.
                whereList.Add("p_spec.id IN (" + searchParam.SpecIds.ToCommaSeparatedString() + ")");
            }

            // Create-date bounds are compared as text, so they must use the same layout as the
            // stored createDate to bound correctly.
            if (!string.IsNullOrEmpty(searchParam.StartDateTime))
            {
                whereList.Add("p.createDate >= '" + SqlHelper.Escape(searchParam.StartDateTime) + "'");
            }

            if (!string.IsNullOrEmpty(searchParam.EndDateTime))
            {
                whereList.Add("p.createDate <= '" + SqlHelper.Escape(searchParam.EndDateTime) + "'");
            }

            if (searchParam.Keyword.IsNotNullAndEmpty())
            {
                // The keyword is trimmed before it is escaped, so surrounding spaces do not affect
                // matching.
                var searchInput = searchParam.Keyword.Trim();
                if (!string.IsNullOrEmpty(searchParam.Keyword))
                {
                    var mysql_escape_string = SqlHelper.Escape(searchInput);
                    ///查询匹配类型
                    if (searchParam.KeywordAccuracy == SearchAccuracy.Exact)
                    {
                        // 精准匹配的时候 只匹配条码
                        var macthWhere = $"({"p"}.barCode='{mysql_escape_string}' OR {"p"}.subNo='{mysql_escape_string}'";
                        // Exact mode matches a barcode or subNo equal to the keyword, plus the
                        // product that owns an active secondary code equal to it. If no such code
                        // exists, that OR branch is left out. Example: code X owned by product 42
                        // gives (p.barCode='X' OR p.subNo='X' OR p.Id=42).
                        var ProdId = GetProductIdFromMultiCode(searchInput);
                        macthWhere += ProdId > 0 ? $" OR {"p"}.Id={ProdId})" : ")";

                        whereList.Add(macthWhere);
                    }
                    else
                    {
                        //模糊匹配 商品名称 商品条码 助记码 中文转拼音
                        var relativeMatch = $@"({"p"}.pinyinCode like '%{mysql_escape_string}%' or 
                                          {"p"}.barCode like '{mysql_escape_string}%' or 
                                          {"p"}.pName like '%{mysql_escape_string}%' or 
                                          {"p"}.mnemonicCode like '%{mysql_escape_string}%' ";
                        // Relative mode matches the keyword anywhere in the pinyin code, name and
                        // mnemonic code, but only as a prefix of the barcode. With
                        // IsQueryProductCode set, it also matches any pos_product_code barcode
                        // that contains the keyword.
                        if (searchParam.IsQueryProductCode)
                        {
                            relativeMatch += $@" or EXISTS(SELECT 1
                                                FROM pos_product_code {"p_code"} WHERE {"p_code"} .productId = p.id
                                                  AND {"p_code"} .barCode LIKE '%{mysql_escape_string}%' ) ";
                        }
                        relativeMatch += ")";
                        whereList.Add(relativeMatch);
                    }
                }
            }

            // tableList holds one join string here. Distinct keeps a join from being repeated
            // should the same text be added twice.
            var joins = string.Join(" \n", tableList.Distinct());
            var where = whereList.Any() ? "WHERE " + string.Join(" AND ", whereList) : "";
            return (joins, where);
        }

        /// <summary>
        /// 构建分类筛选条件 
        /// </summary>
        /// <param name="level">PcLevel   是否需要根据level判断是不是要查询子分类</param>
        /// <param name="CategoryId"></param>
        /// <returns></returns>
        private string BuildCategoryFilterSql(long level,string CategoryId, string tableAlias = "p_category")
        {
            // Returns a condition with a leading space and the id quoted as text. Level 1 covers
            // the category and its direct children, so id 12 gives (p_category.id= '12' OR
            // p_category.parentId = '12'). Any other level matches the category alone, and
            // grandchildren are never reached.
            string cond = ""; 
            var categoryValue = "'" + SqlHelper.Escape(CategoryId) + "'";
            if (level == 1)
            {
                // 查询当前分类+下级分类
                cond = $" ({tableAlias}.id= {categoryValue} OR {tableAlias}.parentId = {categoryValue})";
 
            }
            else
            {
                //仅查询当前分类
                cond = $" " + tableAlias + ".id = " + categoryValue;

            }
            return cond;
        }

        /// <summary>
        /// 构建过滤临时商品查询sql
        /// </summary>
        /// <returns></returns>
        private string BuildFilterTempProductSql(string tableAlias = "")
        {
            // Excludes the same two reserved barcodes that BuildSearchCondition filters. The
            // aliased form starts with a space so it can follow "and" directly.
            if (!tableAlias.IsNullOrEmpty())
            {
                return $" {tableAlias}.barCode <>'999999' and {tableAlias}.barCode <>'999998'";
            }
            return "barCode <>'999999' and barCode <>'999998'";
        }

        /// <summary>
        /// Column list for the ProductInfoDto and SelectProductModelDto queries. The aliases it
        /// uses (ps, p, p_spec, p_unit, p_b, p_supplier, p_category, p_ext, ppi) must all be
        /// defined by the FROM text that goes with it, and each name or AS alias decides which DTO
        /// property the value fills.
        /// </summary>
        private string BuildQueryFields()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("ps.spStatus,");
            builder.Append("ps.specId,");
            builder.Append("ps.tenantId,");
            builder.Append("ps.storeId,");

            builder.Append("p.Id,");
            builder.Append("p.pType,");
            builder.Append("p.barCode,");
            builder.Append("p.subNo,");
            builder.Append("p.pName,");
            builder.Append("p.mnemonicCode,");
            builder.Append("p.slaveProductType,");
            builder.Append("ps.productId,");
            //商品规格
            builder.Append("p_spec.specName,");
            builder.Append("p_spec.tare,");
            builder.Append("p_spec.tareUnitId,");

            builder.Append("p.unitId,");
            builder.Append("p_unit.puName,");

            builder.Append("p_b.id as BrandId,");
            builder.Append("p_b.pbName as BrandName,");

            builder.Append("p.supplierId,");
            builder.Append("p_supplier.sNo as supplierCode,");
            builder.Append("p_supplier.sName as supplierName,");

            builder.Append("p_category.id as categoryId,");
            builder.Append("p_category.pcName as CategoryName,");
            builder.Append("p_category.pcNo as CategoryNo,");
            builder.Append("p_category.categoryPath,");

            builder.Append("p.weightWay,");
            builder.Append("p.pStatus,");
            builder.Append("p_ext.timePriceFlag,");
            builder.Append("p.pointValue,");
            builder.Append("p.steelyardCode,");

            builder.Append("p_ext.productArea,");
            builder.Append("p_ext.productionDate,");
            builder.Append("p_ext.expire,");
            builder.Append("p_ext.expireDays,");
            builder.Append("p_ext.overSellFlag,");
            builder.Append("p_ext.scaleBarCode,");
            builder.Append("p.coverImageAddress,");

            builder.Append("ps.salePrice,");
            builder.Append("ps.vipPrice,");
            builder.Append("ps.purPrice,");
            builder.Append("ps.postPrice,");
            
            builder.Append("ps.createUser,");
            builder.Append("ps.createDate,");
            builder.Append("ps.modifyDate,");
            //allow_decimal == 1 为小数商品
            builder.Append("p_ext.allowDecimal,");
            builder.Append("p_ext.barcodeLabel,");
            builder.Append("p_ext.packageType,");
            builder.Append("p_ext.specType,");
            // The last column has no trailing comma. The check below only matters if a new column
            // ending in a comma is appended last.
            builder.Append("ppi.invQuantity");

            var fields = builder.ToString();
            if (fields.EndsWith(","))
            {
                fields = fields.Substring(0, fields.Length - 1);
            }

            return fields;
        }

        /// <summary>
        /// Store relations are inner-joined to products, and everything else is LEFT JOINed, so
        /// missing category, brand, unit, extra, spec, inventory or supplier data gives nulls
        /// instead of dropping the row. Each joined table only contributes rows with the listed
        /// status values. The supplier is reached through p_ext.mainSupplierId, so a product
        /// without an extra row also has no supplier.
        /// </summary>
        private string BuildTables(int pcType = 0)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" FROM pos_product_store_relation ps");
            builder.Append(" INNER JOIN pos_product p ON ps.productId = p.id");

            builder.Append(" LEFT JOIN product_category_relation pc_relation  ON ps.specId = pc_relation.specId AND (pc_relation.dataStatus != '99' )");

            builder.Append(" LEFT JOIN pos_product_category p_category ON pc_relation.categoryId = p_category.id AND (p_category.dataStatus = '1' OR p_category.dataStatus = '0' )");
            builder.Append(" LEFT JOIN pos_product_brand p_b ON p.brandId = p_b.id AND  p_b.dataStatus = '1'");

            builder.Append(" LEFT JOIN pos_product_unit p_unit  ON p.unitId = p_unit.id AND  p_unit.dataStatus = '1'");

            builder.Append(" LEFT JOIN pos_product_extra p_ext  ON p.id = p_ext.productId AND  p_ext.dataStatus = '1'");

            builder.Append(" LEFT JOIN pos_product_spec p_spec  ON ps.specId = p_spec.id AND  p_spec.psStatus = '1'");

            //连锁库存数据
            builder.Append(" LEFT JOIN pos_product_inventory ppi on ps.specId = ppi.productSpecId AND ppi.dataStatus <> '99'");
            builder.Append(" LEFT JOIN pos_supplier p_supplier  ON p_ext.mainSupplierId = p_supplier.Id AND  p_supplier.dataStatus!= 99");


            return builder.ToString();
        }

        /// <summary>
        /// 从云端商品库 获取商品信息
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public async Task<CloudGoodsLibraryResponseDto> QueryCloudGoodsInfo(string barcode)
        {

            // Wraps the barcode in the signed request envelope that the cloud calls in this class
            // share: api_ver, JSON data, sign_type, a fresh trace_no, the user id and the POS
            // number.
            CloudGoodsLibraryReqDto task = new()
            {
                barCode = barcode
            };


            var req = new Dictionary<string, string>
            {
                { "api_ver","131"},
                { "data",task.ToJson()},
                { "sign_type","4"},
                { "trace_no",Guid.NewGuid().ToString("N")},
                { "user_id", Global.UserInfo.userId.ToString()},
                { "pos_no", PosInfo.PosNo}
            };

            // key_sign is computed over the dictionary before it is added, so the signature covers
            // every other field but not itself. Any field added after this line would not be
            // signed.
            req.Add("key_sign", KeySign(req, PosInfo.PosToken));

            var reqJson = req.ToJson();

            var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/cloud/product/queryCloudGoodsLibrary"),
                          reqJson, new Dictionary<string, string>() {
                              {"Authorization",Global.UserInfo.loginToken }});

            // A null response gives null. Otherwise the envelope's data field is a second JSON
            // document, parsed into ObjData.
            var apiRes = response!=null?response.GetObject<CloudGoodsLibraryResponseDto>() : null;
            if (apiRes != null)
            {
                if (apiRes.data != null)
                {
                    apiRes.ObjData = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryCloudGoodsLibDto>(apiRes.data);
                }
            }
            return apiRes;
        }

        /// <summary>
        /// 从云端商品库 按名称获取商品信息
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<BaseSlideListOpenCloudGoodsLibraryRespDto> QueryCloudGoodsInfoByName(OpenCloudGoodsLibraryByNameReqDto request)
        {

            // Starts with an empty result, so callers still get an object when the call fails or
            // returns no data.
            BaseSlideListOpenCloudGoodsLibraryRespDto result = new BaseSlideListOpenCloudGoodsLibraryRespDto();
            var req = new Dictionary<string, string>
            {
                { "api_ver","131"},
                { "data",request.ToJson()},
                { "sign_type","4"},
                { "trace_no",Guid.NewGuid().ToString("N")},
                { "user_id", Global.UserInfo.userId.ToString()},
                { "pos_no", PosInfo.PosNo}
            };

            req.Add("key_sign", KeySign(req, PosInfo.PosToken));

            var reqJson = req.ToJson();

            var response = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/cloud/product/queryCloudProductByName"),
                          reqJson, new Dictionary<string, string>() {
                              {"Authorization",Global.UserInfo.loginToken }});

            var apiRes = response!= null?response.GetObject<CloudGoodsLibraryResponseDto>():null;
            if (apiRes != null)
            {
                if (apiRes.data != null)
                {
                    // The data field is parsed directly as the paged list response and replaces
                    // the empty default.
                    result = Newtonsoft.Json.JsonConvert.DeserializeObject<BaseSlideListOpenCloudGoodsLibraryRespDto>(apiRes.data);
                }
            }
            return result;
        }


        #region webapp api

        /// <summary>
        /// Posts the spec ids to the PLU update endpoint inside the same signed envelope. When the
        /// call succeeds and carries data, that JSON becomes the result; otherwise an empty dto is
        /// returned. In both cases Message and Success are copied from the envelope, so callers
        /// should read Success rather than test for null.
        /// </summary>
        public async Task<ProductPLUUpdateDto> GetProductPLUinfo(List<long> specIds)
        {
            try
            {
                var request = new ProductPluUpdateReq()
                {
                    SpecIds = specIds
                };
                var rspEnetitys = new ProductPLUUpdateDto();
                var req = new Dictionary<string, string>
                {
                { "api_ver","131"},
                { "data",request.ToJson()},
                { "sign_type","4"},
                { "trace_no",Guid.NewGuid().ToString("N")},
                { "user_id", Global.UserInfo.userId.ToString()},
                { "pos_no", PosInfo.PosNo}
                };

                req.Add("key_sign", KeySign(req, PosInfo.PosToken));

                var reqJson = req.ToJson();
                var res = await MiveDorHttpClient.SendAsync(HttpMethod.Post,
                    UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "open/product/plu/update"),
                   reqJson, new Dictionary<string, string>() { { "Authorization", Global.UserInfo.loginToken } });
                var apiRes = res?.GetObject<ProductStockResBase<ProductPLUUpdateDto>>();
                if (apiRes?.Success == true && !string.IsNullOrEmpty(apiRes?.Data))
                {
                    rspEnetitys = JsonConvert.DeserializeObject<ProductPLUUpdateDto>(apiRes.Data);
                }
                rspEnetitys.Message = apiRes?.Message;
                rspEnetitys.Success = apiRes?.Success == true;
                return rspEnetitys;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Base SELECT for the SelectProductModelDto lookups: category, price, scale and inventory
        /// columns followed by p.*. Status-99 products are excluded in the inner join itself, and
        /// relations, categories and units only join rows not marked 99.
        /// </summary>
        private string GetSelectProductBaseQuerySql()
        {
            return @"SELECT p_category.pcName, ps.specId,  p_category.pcLevel,  p_category.parentId,  
           p_unit.puName,ps.salePrice,  ps.vipPrice, p_ext.scaleBarCode,
           p_ext.expireDays,ppi.invQuantity,  ppi.avgPurchasePrice,  ppi.LastPurchasePrice, p.* 
            FROM pos_product_store_relation ps 
            INNER JOIN pos_product p ON ps.productId  = p.id  AND p.pStatus<>99 
            LEFT JOIN product_category_relation pc_relation ON ps.specId  = pc_relation.specId  AND pc_relation.dataStatus<>99
            left JOIN pos_product_category p_category ON  pc_relation.categoryId  = p_category.id  AND p_category.dataStatus<>99            
            LEFT JOIN pos_product_unit p_unit ON p.unitId  = p_unit.id AND p_unit.dataStatus<>99  
            LEFT JOIN pos_product_extra p_ext ON p.id  = p_ext.productId  
            LEFT JOIN pos_product_inventory ppi ON ps.specId  = ppi.productSpecId";
        }

        /// <summary>
        /// Has no leading AND, so it must follow WHERE directly. It keeps the current tenant and
        /// store, drops pType 2 products and requires a store relation spStatus of 1.
        /// </summary>
        private string GetSelectProductWhere()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append($" {"ps"}.tenantId ={Global.UserInfo.user_info.tenantId} ");
            builder.Append($"and {"ps"}.storeId ={Global.UserInfo.user_info.storeId} ");
            builder.Append(" and p.pType<>2 ");
            builder.Append(" and ps.spStatus=1 ");
            return builder.ToString();
        }

        /// <summary>
        /// 分页查找商品
        /// </summary>
        public List<SelectProductModelDto> GetProductInfosByPaging(out int totalCount, int pageSize, int pageIndex, string pType = null,
            string weightWay = null, bool isFilterMasterProduct = false, string masterSpecId = null, string searchText = null)
        {
            // Each optional argument adds one condition when it is non-empty. pType and weightWay
            // are compared as quoted text; the master spec is excluded only when
            // isFilterMasterProduct is also set; and searchText is matched anywhere in seven name
            // and code columns. The count and the page query share this filter, so totalCount
            // matches the rows being paged.
            totalCount = 0;
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(pType))
            {
                filter = " and p.pType = '" + SqlHelper.Escape(pType) + "' ";
            }
            if (!string.IsNullOrEmpty(weightWay))
            {
                filter = filter + " and p.weightWay = '" + SqlHelper.Escape(weightWay) + "' ";
            }
            if (isFilterMasterProduct && !string.IsNullOrEmpty(masterSpecId))
            {
                filter += $" and {"ps"}.specId != '{SqlHelper.Escape(masterSpecId)}' ";
            }
            filter += " and p_category.PcType = 0 ";
            if (!string.IsNullOrEmpty(searchText))
            {
                var keyword = SqlHelper.Escape(searchText);
                filter += $@" and ({"p"}.pName LIKE '%{keyword}%' 
                    OR {"p"}.shortName LIKE '%{keyword}%' 
                    OR {"p"}.english LIKE '%{keyword}%' 
                    OR {"p"}.barCode LIKE '%{keyword}%' 
                    OR {"p"}.subNo LIKE '%{keyword}%' 
                    OR {"p"}.pinyinCode LIKE '%{keyword}%' 
                    OR {"p"}.mnemonicCode LIKE '%{keyword}%') ";
            }
            // The count uses its own join text. The filter only refers to the p, ps and p_category
            // aliases, which both the count and the base query define.
            var countSql = $@"select count(*)
            from pos_product_store_relation {"ps"}
            join pos_product p on {"ps"}.productId = p.id
            left join product_category_relation pcr on pcr.specId = {"ps"}.specId and pcr.dataStatus!=99
            left join pos_product_category {"p_category"} on pcr.categoryId = {"p_category"}.id and {"p_category"}.dataStatus!=99
            left join pos_product_unit pu on p.unitId = pu.id and pu.dataStatus!=99
            left join pos_product_extra pe on p.id = pe.productId                
            where {GetSelectProductWhere()}
            and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")} 
            {filter} ";
            totalCount = _db.SelectCount(countSql);

            // Newest store relation first. With pageIndex 4 and pageSize 10 the offset is 30; a
            // pageIndex of 0 or less clamps to 0.
            var query = $@"{GetSelectProductBaseQuerySql()} 
            where {GetSelectProductWhere()} and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")} {filter} 
            order by {"ps"}.createDate DESC 
            LIMIT {pageSize} OFFSET {Math.Max((pageIndex - 1) * pageSize, 0)}";
            var list = _db.SelectList<ProductStockExtendDto>(query);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("【商品查找】所有商品sql:" + query);
            }
            // Mapster copies matching properties into SelectProductModelDto. Each cover image path
            // is then rewritten through ProductResourceUtil.BuildOssmapImageUrl.
            var res = list.Adapt<List<SelectProductModelDto>>();
            res.ForEach(o => o.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(o.CoverImageAddress));
            return res;
        }

        /// <summary>
        /// 按分类分页查找商品
        /// </summary>
        public List<SelectProductModelDto> QueryProductByCategory(out int totalCount, int pageSize, int pageIndex, int level, long id)
        {
            totalCount = 0;
            // The category condition follows BuildCategoryFilterSql's rule: level 1 adds direct
            // children, any other level matches only this id.
            string filter = " AND " + BuildCategoryFilterSql(level, id.ToString());
            filter += " and p_category.PcType = 0 ";
            var countSql = $@"select count(*)
            from pos_product_store_relation {"ps"}
            join pos_product {"p"} on {"ps"}.productId = {"p"}.id
            left join product_category_relation {"pc_relation"} on {"ps"}.specId = {"pc_relation"}.specId  and {"pc_relation"}.dataStatus!=99
            left join pos_product_category {"p_category"} on   {"pc_relation"}.categoryId = {"p_category"}.id and {"p_category"}.dataStatus!=99
            left join pos_product_unit {"p_unit"} on {"p"}.unitId = {"p_unit"}.id and {"p_unit"}.dataStatus!=99
            left join pos_product_inventory {"ppi"} on {"ps"}.specId = {"ppi"}.productSpecId
            where {GetSelectProductWhere()}
            {filter} and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")} ";
            // The count and the page query share the filter text and conditions, so totalCount
            // covers the same rows.
            totalCount = _db.SelectCount(countSql);

            var query = $@"{GetSelectProductBaseQuerySql()} 
            where {GetSelectProductWhere()}   
            {filter} and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")} 
            LIMIT {pageSize} OFFSET {Math.Max((pageIndex - 1) * pageSize, 0)}";
            var list = _db.SelectList<ProductStockExtendDto>(query);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("【分类商品查找】所有商品sql:" + query);
            }
            var res = list.Adapt<List<SelectProductModelDto>>();
            if (res != null)
            {
                res.ForEach(o => o.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(o.CoverImageAddress));
            }
            return res;
        }

        /// <summary>
        /// 根据规格id查找商品
        /// </summary>
        public List<SelectProductModelDto> QueryProductByIds(IEnumerable<long> ids)
        {
            // The ids are store spec ids. Rows also need a PcType 0 category, salable status and a
            // barcode that is not one of the reserved pair.
            var query = $@"{GetSelectProductBaseQuerySql()} 
            where  {GetSelectProductWhere()} 
            and {"p_category"}.PcType=0 and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")} 
            and {"ps"}.specId in ({ids.ToCommaSeparatedString()})";
            var list = _db.SelectList<ProductStockExtendDto>(query);
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("【spedId商品查找】所有商品sql:" + query);
            }
            var res = list.Adapt<List<SelectProductModelDto>>();
            res.ForEach(o => o.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(o.CoverImageAddress));
            return res;
        }

        /// <summary>
        /// 商品名称模糊搜索
        /// </summary>
        public List<SelectProductModelDto> QueryProductByName(string productName)
        {
            // The name is bound as %name%, so it matches anywhere in eight columns, including the
            // scale barcode. A null list is turned into an empty one.
            var query = $@" {GetSelectProductBaseQuerySql()} 
            where {GetSelectProductWhere()}  and {"p_category"}.PcType=0 and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")}
            and (
			{"p"}.pName LIKE @Keyword 
			OR {"p"}.shortName LIKE @Keyword 
			OR {"p"}.english LIKE @Keyword 
			OR {"p"}.barCode LIKE @Keyword 
			OR {"p"}.subNo LIKE @Keyword 
			OR {"p"}.pinyinCode LIKE @Keyword 
			OR {"p"}.mnemonicCode LIKE @Keyword 
            OR {"p_ext"}.scaleBarCode LIKE @Keyword 
		    )";
            var list = _db.SelectList<ProductStockExtendDto>(query, new { Keyword = "%" + productName + "%" });
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("【商品名称模糊搜索】所有商品sql:" + query);
            }
            if (list == null)
            {
                return new List<SelectProductModelDto>();
            }
            var res = list.Adapt<List<SelectProductModelDto>>();
            res.ForEach(o => o.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(o.CoverImageAddress));
            return res;
        }

        /// <summary>
        /// 商品条码精准搜索
        /// </summary>
        public SelectProductModelDto QueryProductByBarCode(string barcode)
        {
            // The barcode must equal p.barCode exactly; subNo is not checked here. Returns null
            // when nothing matches.
            var query = $@" {GetSelectProductBaseQuerySql()} 
            where {GetSelectProductWhere()} and {"p_category"}.PcType=0 and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")}
            and {"p"}.barCode =@Barcode";
            var item = _db.SelectOne<ProductStockExtendDto>(query, new { Barcode = barcode });
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("【商品条码精准搜索】商品sql:" + query);
            }
            if (item == null)
            {
                return null;
            }
            var res = item.Adapt<SelectProductModelDto>();
            res.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(res.CoverImageAddress);
            return res;
        }

        /// <summary>
        /// 按名称模糊搜索相近商品（排除指定规格）
        /// </summary>
        public List<SelectProductModelDto> QueryProductByThreeName(string productName, long specId, int pageSize = 5)
        {
            // Returns up to pageSize other products whose name or short name contains the given
            // name, skipping the given spec; pageSize defaults to 5.
            var query = $@" {GetSelectProductBaseQuerySql()} 
            where {GetSelectProductWhere()} and {"p_category"}.PcType=0 and {SqlConditions.GetProductSalableStatusCond("p")}  and {BuildFilterTempProductSql("p")}
            and {"ps"}.specId!={specId} 
            and (
			{"p"}.pName LIKE @Keyword 
			OR {"p"}.shortName LIKE @Keyword) 
            LIMIT {pageSize}";
            var list = _db.SelectList<ProductStockExtendDto>(query, new { Keyword = "%" + productName + "%" });
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("【商品名称模糊搜索】所有商品sql:" + query);
            }
            if (list == null)
            {
                return new List<SelectProductModelDto>();
            }
            var res = list.Adapt<List<SelectProductModelDto>>();
            res.ForEach(o => o.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(o.CoverImageAddress));
            return res;
        }

        /// <summary>
        /// specIds must be a comma list; it is pasted into IN. Rows map straight to
        /// SelectProductModelDto, without the cover image rewrite the other SelectProductModelDto
        /// lookups apply.
        /// </summary>
        public List<SelectProductModelDto> QueryProductBySpecId(string specIds)
        {
            string fields = this.BuildQueryFields();
            string table = this.BuildTables(0);
            var query = $"select {fields} {table} where {GetProductSalableStatusCond("p")} and {"p_category"}.PcType=0 and {"ps"}.specId in({specIds})";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + query);
            }
            return _db.SelectList<SelectProductModelDto>(query);
        }

        /// <summary>
        /// 通过子品规格id获取主品
        /// </summary>
        public ProductInfoDto QueryMasterProductBySlaveSpecId(string specId)
        {
            // An empty id returns null. The inner query turns the slave spec id into master spec
            // ids through pos_product_contact rows of type 2. The outer query then loads those
            // masters together with the contact's id, masterSpecId and masterId.
            if (string.IsNullOrEmpty(specId))
            {
                return null;
            }
            var subQuery = $@"select ppc.masterSpecId FROM pos_product_store_relation ps 
                        INNER JOIN pos_product p ON ps.productId = p.id 
                        LEFT JOIN pos_product_contact ppc on ps.specId = ppc.slaveSpecId AND  ppc.type = 2 AND ppc.dataStatus <> 99 
                        where p.pStatus in (1,4) and ps.specId = '{SqlHelper.Escape(specId)}' AND {"p_category"}.PcType=0  ";
            string fields = this.BuildQueryFields();
            string table = this.BuildTables_MultiSpec(null);
            var query = $@"select {fields},ppc.id as ppcId,ppc.masterSpecId,ppc.masterId {table} 
                    where {GetProductSalableStatusCond("p")} 
                    and {"ps"}.specId in ({subQuery})";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + query);
            }
            return _db.SelectOne<ProductInfoDto>(query);
        }

        /// <summary>
        /// 通过子品规格id批量获取主品
        /// </summary>
        public List<ProductInfoDto> QueryMProductBySlaveSpecIds(IEnumerable<long> specIdsList)
        {
            // An empty id list returns null, which SetMasterInfo checks for. Contact types 1 and 2
            // both count. Passing the slave ids to BuildTables_MultiSpec limits the contact join
            // to those slaves, so each master row reports through slaveSpecId which slave it
            // belongs to.
            var specIds = specIdsList.ToCommaSeparatedString();
            if (string.IsNullOrEmpty(specIds))
            {
                return null;
            }
            var subQuery = @"select ppc.masterSpecId FROM pos_product_store_relation ps 
                        INNER JOIN pos_product p ON ps.productId = p.id 
                        LEFT JOIN pos_product_contact ppc on ps.specId = ppc.slaveSpecId AND  ppc.type in(1,2) AND ppc.dataStatus <> 99 
                        where p.pStatus in (1,4) and ps.specId in(" + specIds + ")    ";
            string fields = this.BuildQueryFields();
            string table = this.BuildTables_MultiSpec(specIds);
            var query = $@"select {fields},ppc.id as ppcId,ppc.slaveSpecId,ppc.slaveId  {table} 
                    where {GetProductSalableStatusCond("p")}
                    and {"ps"}.specId in ({subQuery}) AND {"p_category"}.PcType=0";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + query);
            }
            return _db.SelectList<ProductInfoDto>(query);
        }

        /// <summary>
        /// Same base joins as BuildTables, but category rows are joined without status checks, plus
        /// a LEFT JOIN on pos_product_contact where this row's spec is the master. A non-empty
        /// specIds narrows that join to the listed slaves, so a master linked to several listed
        /// slaves comes back once per slave.
        /// </summary>
        private string BuildTables_MultiSpec(string specIds = null)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" FROM pos_product_store_relation ps");
            builder.Append(" INNER JOIN pos_product p ON ps.productId = p.id");
            builder.Append(" LEFT JOIN product_category_relation pc_relation  ON pc_relation.specId = ps.specId ");
            builder.Append(" LEFT JOIN pos_product_category p_category  ON pc_relation.categoryId = p_category.id ");
            builder.Append(" LEFT JOIN pos_product_brand p_b ON p.brandId = p_b.id AND  p_b.dataStatus = '1'");
            builder.Append(" LEFT JOIN pos_product_unit p_unit  ON p.unitId = p_unit.id AND  p_unit.dataStatus = '1'");
            builder.Append(" LEFT JOIN pos_product_extra p_ext  ON p.id = p_ext.productId AND  p_ext.dataStatus = '1'");
            builder.Append(" LEFT JOIN pos_product_spec p_spec  ON ps.specId = p_spec.id AND  p_spec.psStatus = '1'");
            builder.Append(" LEFT JOIN pos_product_contact ppc on ps.specId = ppc.masterSpecId AND ppc.dataStatus <> 99");
            if (!string.IsNullOrEmpty(specIds))
            {
                builder.Append($" AND {"ppc"}.slaveSpecId in({specIds}) ");
            }
            builder.Append(" LEFT JOIN pos_product_inventory ppi on ps.specId = ppi.productSpecId AND ppi.dataStatus <> '99'");
            return builder.ToString();
        }

        /// <summary>
        /// 通过子品规格id获取包装主品信息
        /// </summary>
        public ProductInfoDto GetPackInfoBySlaveSpecId(long slaveSpecId, int type)
        {
            // Single-id form of the batch master lookup. Ids of 0 or less return null. The slave
            // id is passed to BuildTables_MultiSpec so that the returned master row carries it in
            // slaveSpecId.
            if (slaveSpecId <= 0)
            {
                return null;
            }
            var subQuery = $@"select ppc.masterSpecId FROM pos_product_store_relation ps 
                        INNER JOIN pos_product p ON ps.productId = p.id 
                        LEFT JOIN pos_product_contact ppc on ps.specId = ppc.slaveSpecId AND  ppc.type in(1,2) AND ppc.dataStatus <> 99 
                        where p.pStatus in (1,4) and ps.specId = {slaveSpecId} ";
            string fields = this.BuildQueryFields();
            string table = this.BuildTables_MultiSpec(slaveSpecId.ToString());
            var query = $@"select {fields},ppc.id as ppcId,ppc.slaveSpecId,ppc.slaveId  {table} 
                    where {GetProductSalableStatusCond("p")} 
                    and {"ps"}.specId in ({subQuery})  AND {"p_category"}.PcType=0 ";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建商品查询sql:" + query);
            }
            return _db.SelectOne<ProductInfoDto>(query);
        }

        /// <summary>
        /// Runs the ProductInfoDto search and maps each row with ToPosProductModel. showSpec
        /// decides whether the spec name is added to the display name.
        /// </summary>
        public List<PosProductModelDto> SearchProductsPaging(int pageSize, int pageIndex, ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow, bool IsShowProductSpec)
        {
            var infos = SearchProductsPaging(pageSize, pageIndex, searchParam, sortType, enumShow);
            SetMasterInfo(infos);
            return ToPosProductModels(infos, IsShowProductSpec);
        }

        public List<PosProductModelDto> GetProductsByBarcode(string barcode, bool IsShowProductSpec)
        {
            // Barcode lookup, then master data is filled in and every row is converted.
            var infos = GetProductsByBarcode(barcode);
            SetMasterInfo(infos);
            return ToPosProductModels(infos, IsShowProductSpec);
        }

        public PosProductModelDto GetProductsByScaleBarCode(string scaleBarCode, bool IsShowProductSpec)
        {
            // Looks up one salable product by its scale barcode and returns null when none
            // matches. The row is wrapped in a list so SetMasterInfo can be reused, and the single
            // row is then converted.
            string sql = $"select {BuildQueryFields()} {BuildTables(0)} where  {"p_ext"}.scaleBarCode=@ScaleBarCode and {"p_category"}.PcType=0 and {SqlConditions.GetProductSalableStatusCond("p")} ";
            var info = _db.SelectOne<ProductInfoDto>(sql, new { ScaleBarCode = scaleBarCode });
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("当前执行sql:" + sql);
            }
            if (info == null)
            {
                return null;
            }
            var infos = new List<ProductInfoDto>() { info };
            SetMasterInfo(infos);
            return ToPosProductModel(infos[0], IsShowProductSpec);
        }

        public PosProductModelDto GetProductBySpec(long specId, bool IsShowProductSpec)
        {
            // The spec lookup is converted directly; ToPosProductModel returns null when no row
            // was found.
            var info = GetProductBySpec(specId);
            return ToPosProductModel(info, IsShowProductSpec);
        }

        private List<PosProductModelDto> ToPosProductModels(List<ProductInfoDto> infos, bool showSpec)
        {
            return infos.Select(o => ToPosProductModel(o, showSpec)).ToList();
        }

        public async Task<Tuple<List<PosProductModelDto>, int>> SearchProductsPagingAsync(bool isFirst, int pageSize, int pageIndex,
            ProductSearchParamDto searchParam, ProductSortType sortType, EnumShowMode enumShow, bool IsShowProductSpec)
        {
            // The inner async search does not run SetMasterInfo, so it runs here before
            // conversion. The count is passed through unchanged.
            var res = await SearchProductsPagingAsync(isFirst, pageSize, pageIndex, searchParam, sortType, enumShow);
            SetMasterInfo(res.Item1);
            return Tuple.Create(ToPosProductModels(res.Item1, IsShowProductSpec), res.Item2);
        }

        public PosProductModelDto GetBarCodeBalance(string code)
        {
            return new PosProductModelDto();
        }

        public List<PosProductModelDto> GetTemporaryProduct(IEnumerable<string> barcode, bool IsShowProductSpec)
        {
            // Converts the barcode list lookup; these rows only carry id, name, barcode and unit
            // name.
            return ToPosProductModels(GetTemporaryProduct(barcode), IsShowProductSpec);
        }

        /// <summary>
        /// 更新商品状态
        /// </summary>
        public bool UpdateProductPStatus(long productId, long specId, int pStatus)
        {
            // Writes the same status value to pos_product and to the matching store relation.
            // Because && short-circuits, the relation update is skipped when the product update
            // changes no row. The result is true only when both updates change at least one row.
            var productSql = $"update pos_product set pStatus={pStatus} where id ='{productId}';";
            var relationSql = $"update pos_product_store_relation set spStatus={pStatus} where productId ='{productId}' and specId='{specId}' ;";
            if (_db.ExecuteNonQuery(productSql) > 0 && _db.ExecuteNonQuery(relationSql) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for null input. Fields are copied one to one, createDate is formatted as
        /// yyyy-MM-dd HH:mm:ss, and showName is built: with showSpec, pName Milk and SpecName 1L
        /// give Milk(1L), and an empty spec gives Milk. isSellOut is true only when stock is 0 or
        /// below and overSellFlag is "0".
        /// </summary>
        internal static PosProductModelDto ToPosProductModel(ProductInfoDto info, bool showSpec)
        {
            if (info == null)
            {
                return null;
            }
            var model = new PosProductModelDto()
            {
                id = info.ProductId,
                name = info.pName,
                barCode = info.BarCode,
                subNo = info.SubNo,
                mnemonicCode = info.MnemonicCode,
                specId = info.SpecId,
                specName = info.SpecName,
                ptype = info.pType,
                slaveProductType = info.slaveProductType,
                unitId = info.UnitId,
                puName = info.puName,
                unitNameOld = info.puName,
                brandId = info.BrandId,
                brandName = info.BrandName,
                supplierId = info.SupplierId,
                SupplierCode = info.SupplierCode,
                supplierName = info.SupplierName,
                categoryId = info.CategoryId,
                categoryName = info.CategoryName,
                categoryNo = info.CategoryNo,
                categoryPath = info.CategoryPath,
                Managertype = (int)info.ManagerType,
                weightWay = (int)info.WeightWay,
                stockFlag = info.StockFlag.ToBoolInt(),
                quickInventoryFlag = info.QuickInventoryFlag.ToBoolInt(),
                Pstatus = info.pStatus.ToString(),
                TimePriceFlag = info.TimePriceFlag,
                pointFlag = info.PointFlag.ToBoolInt(),
                pointValue = (decimal)info.PointValue,
                steelyardCode = info.SteelyardCode,
                productArea = info.ProductArea,
                Expire = info.Expire,
                expireDays = info.ExpireDays,
                purchaseSpec = info.PurchaseSpec,
                storageAddress = info.CoverImageAddress,
                salePrice = info.SalePrice,
                vipPrice = info.VipPrice,
                vipPrice2 = info.VipPrice2,
                vipPrice3 = info.VipPrice3,
                vipPrice4 = info.VipPrice4,
                vipPrice5 = info.VipPrice5,
                IsJinPrice = false,
                purPrice = info.PurPrice,
                postPrice = info.PostPrice,
                minPrice = info.MinPrice,
                maxPrice = info.MaxPrice,
                createUser = info.CreateUser,
                createDate = info.CreateDate.ToString("yyyy-MM-dd HH:mm:ss"),
                showName = showSpec
                    ? (string.IsNullOrEmpty(info.SpecName) ? info.pName : info.pName + "(" + info.SpecName + ")")
                    : info.pName,
                allowDecimal = info.AllowDecimal,
                overSellFlag = info.overSellFlag,
                stockQuantity = info.invQuantity,
                isSellOut = info.invQuantity <= 0 && info.overSellFlag == "0",
                packageType = info.packageType,
                specType = info.specType,
                MasterOverSellFlag = info.MasterOverSellFlag,
                MasterSpecId = info.MasterSpecId,
                MasterId = info.MasterId,
                MasterInvQuantity = info.MasterInvQuantity,
                MasterPuName = info.MasterPuName,
                Tare = info.Tare,
                TareUnitId = info.TareUnitId
            };
            // For pType 2 products, weightWay comes from slaveProductType and replaces the
            // product's own value: '11' gives weighed (1), anything else gives counted (0).
            if (info.pType == 2)
            {
                // 隔离包商品按称重处理
                if (info.slaveProductType == "11")
                {
                    model.weightWay = 1;
                }
                else
                {
                    model.weightWay = 0;
                }
            }
            return model;
        }

        /// <summary>
        /// 获取所有非标商品
        /// </summary>
        /// <returns>缺多少商品</returns>
        public List<SelectProductModelDto> GetAllNonStandarWeightProductsByIds(IEnumerable<long> ids)
        {
            // Returns weighing products (weightWay 1 or 2) with a non-empty scale barcode, newest
            // first. With null or empty ids, every such product in the store comes back; otherwise
            // only the listed spec ids.
            var strBuilder = new StringBuilder();
            strBuilder.Append(this.GetSelectProductBaseQuerySql());
            strBuilder.Append(" where ");
            strBuilder.Append(GetSelectProductWhere());
            strBuilder.Append(" AND " + SqlConditions.GetProductSalableStatusCond("p"));
            strBuilder.Append(" AND " + BuildFilterTempProductSql("p"));
            strBuilder.Append(" AND weightWay in(1,2)");
            strBuilder.Append(" AND p_ext.scaleBarCode !='' ");
            if (ids != null && ids.Any())
            {
                strBuilder.AppendLine($" and  {"ps"}.specid in ({ids.ToCommaSeparatedString()})");
            }

            strBuilder.Append(" order by ps.createDate DESC");
            var query = strBuilder.ToString();
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("查询所有非标商品sql:" + query);
            }

            var res = _db.SelectList<SelectProductModelDto>(query);

            if (res == null)
            {
                res = new List<SelectProductModelDto>();
            }
            foreach (var item in res)
            {
                item.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress);
                
                // pType 2 items with slaveProductType "11" are reported as weighed, the same rule
                // ToPosProductModel applies.
                if(item.slaveProductType == "11" && item.pType == 2)
                {
                    item.WeightWay = ProductWeightWay.Weight;
                }
            }

            return res;
        }
        /// <summary>
        /// 获取所有非标商品
        /// </summary>
        /// <returns>缺多少商品</returns>
        public List<SelectProductModelDto> GetAllNonStandarWeightProducts()
        {
            // Because AND binds tighter than OR, the condition reads as (weightWay 1 or 2 AND a
            // non-empty scale barcode) OR (slaveProductType 11 AND pType 2), inside PcType 0
            // categories. GetSelectProductWhere already drops pType 2, so the second branch is
            // narrowed by it. Results come newest store relation first.
            var strBuilder = new StringBuilder();
            strBuilder.Append(this.GetSelectProductBaseQuerySql());
            strBuilder.Append(" where ");
            strBuilder.Append(GetSelectProductWhere());
            strBuilder.Append(" AND " + SqlConditions.GetProductSalableStatusCond("p"));
            strBuilder.Append(" AND p_category.PcType = 0 ");
            strBuilder.Append(" AND " + BuildFilterTempProductSql("p"));
            //判断称重商品
            strBuilder.Append(" AND ((weightWay in(1,2))");
            //条码秤商品
            strBuilder.Append(" AND p_ext.scaleBarCode !='' ");
            //隔离包商品
            strBuilder.Append(" OR (slaveProductType == 11 AND p.pType == 2) ) ");

            strBuilder.Append(" order by ps.createDate DESC");
            var query = strBuilder.ToString();
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("查询所有非标商品sql:" + query);
            }

            var res = _db.SelectList<SelectProductModelDto>(query);

            if (res == null)
            {
                res = new List<SelectProductModelDto>();
            }
            foreach (var item in res)
            {
                // Cover paths are rewritten, and qualifying pType 2 items are marked as weighed,
                // as in the ids variant.
                item.CoverImageAddress = ProductResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress);

                if (item.slaveProductType == "11" && item.pType == 2)
                {
                    item.WeightWay = ProductWeightWay.Weight;
                }
            }

            return res;
        }

        /// <summary>
        /// 根据商品条码是否存在
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool IsExistProductByBarCode(string barcode)
        {
            // True when any store relation with spStatus 1 points to a product not at status 99
            // whose barcode or subNo equals the input. The status values are bound as parameters
            // along with the barcode.
            var sql = @"SELECT 1
                        FROM pos_product_store_relation ps
                        INNER JOIN pos_product p ON ps.productId = p.id
                        WHERE 
                            ps.spStatus = @SpStatus 
                            AND p.pStatus <> @PStatus 
                            AND (p.barCode = @Barcode OR p.subNo = @Barcode)";

            var condition = new
            {
                SpStatus = 1,
                PStatus = 99,
                Barcode = barcode
            };
            return _db.SelectOne<int>(sql, condition) > 0;
        }

        /// <summary>
        /// 判断条码秤码是否存在
        /// </summary>
        /// <returns></returns>
        public bool IsExistProductScaleBarCode()
        {
            try
            {
                // Only the presence of a non-empty scaleBarCode is checked. A null or blank first
                // value, or any query error, gives false; errors are logged.
                var sql = $"SELECT * FROM pos_product_extra where scaleBarCode!='' LIMIT 1";

                var res = _db.SelectOne<string>(sql);
                _logger.Info("判断条码秤条条码是否存在信息=" + res);
                if (string.IsNullOrWhiteSpace(res))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "查询条码秤条码是否存在异常");
                return false;
            }
         
        }
        /// <summary>
        /// 获取到品牌信息
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public List<ProductInfoDto> GetBrandInfo(IEnumerable<long> ids)
        {
            // The brand ids become a comma list. Rows fill only the BrandId and BrandName
            // properties of ProductInfoDto.
            var sql = "SELECT id as BrandId,pbName as BrandName FROM pos_product_brand where id in (" + ids.ToCommaSeparatedString() + ")";

            return _db.SelectList<ProductInfoDto>(sql);
        }

        /// <summary>
        /// 判断是否多规格商品
        /// </summary>
        /// <param name="groupRule"></param>
        /// <returns></returns>
        public bool IsOptionsProduct(string groupRule)
        {
            // Only the first character of groupRule matters: "10" gives true, while "01", empty or
            // null give false.
            if (!string.IsNullOrEmpty(groupRule) && groupRule[0] == '1')
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Posts the request to the core service with api_ver 130 inside the signed envelope. The
        /// continuation unwraps data into ActualData, makes sure rateDictList is never null, and
        /// gives each item a display name with its rate divided by 100, so a taxRate of 600 shows
        /// as 6%.
        /// </summary>
        public async Task<TaxRateEnumResponse> QueryTaxRateList(TaxRateReq req)
        {
            try
            {
                //请求参数
                var input = new Dictionary<string, string>
                {
                    { "api_ver","130"},
                    { "data",req.ToJson()},
                    { "sign_type","4"},
                    { "trace_no",Guid.NewGuid().ToString("N")},
                    { "user_id", Global.UserInfo.userId.ToString()},
                    { "pos_no", PosInfo.PosNo}
                };
                input.Add("key_sign", KeySign(input, PosInfo.PosToken));
                var reqJson = input.ToJson();
                return await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.CoreAddress, "open/invoice/taxRateEnum"), reqJson, new Dictionary<string, string>()
                     { { "Authorization", Global.UserInfo.loginToken } }).ContinueWith((task) =>
                     {
                         // task.Result is read inside the continuation, so a failed send surfaces
                         // here. Because the whole chain is awaited inside the try, the failure
                         // ends up in the catch below.
                         var res = task.Result;
                         var data = res != null ? res.GetObject<TaxRateEnumResponse>() : null;
                         if (data != null)
                         {
                             data.ActualData = data?.data?.GetObject<TaxRateEnumResponseData>();
                         }
                         if (data.ActualData == null)
                         {
                             data.ActualData = new TaxRateEnumResponseData();
                         }
                         if (data.ActualData.rateDictList == null)
                         {
                             data.ActualData.rateDictList = new List<TaxRateGoodsItem>();
                         }
                         foreach (var item in data.ActualData.rateDictList)
                         {
                             var invoiceGoodsNameFormat = $"{item.invoiceGoodsName}(税率：{(item.taxRate.ToDecimal() / 100).ToInt()}%)";
                             item.invoiceGoodsNameFormat = invoiceGoodsNameFormat;
                         }
                         return data;
                     });
            }
            catch (Exception ex)
            {
                // Failures are logged and replaced by a response with an empty rate list, so this
                // method never returns null.
                _logger.Error(ex, "查询税收类目异常");
                return new TaxRateEnumResponse()
                {
                    ActualData = new TaxRateEnumResponseData()
                    {
                        rateDictList = new List<TaxRateGoodsItem>(),
                    }
                };
            }

        }

        /// <summary>
        /// 清理被删除的商品数据
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DeleteProduct()
        {
            // Permanently removes rows marked 99 from each product table in one multi-statement
            // command. Relations, products and specs are matched on their status columns and the
            // other tables on dataStatus.
            _logger.Info("准备删除商品相关表已被删除的商品");
            var isDel = true;
            try
            {
                var delWhere = new StringBuilder();
                delWhere.Append(" where dataStatus=99 ");

                var delSql = new StringBuilder();
                delSql.Append("delete from pos_product_store_relation where spStatus=99;");
                delSql.Append("delete from pos_product where pStatus=99;");
                delSql.Append($"delete from pos_product_brand {delWhere};");
                delSql.Append($"delete from pos_product_category {delWhere};");
                delSql.Append($"delete from pos_product_code {delWhere};");
                delSql.Append($"delete from pos_product_contact {delWhere};");
                delSql.Append($"delete from pos_product_extra {delWhere};");
                delSql.Append($"delete from pos_product_image {delWhere};");
                delSql.Append($"delete from pos_product_inventory {delWhere};");
                delSql.Append("delete from pos_product_spec where pStatus=99;");
                delSql.Append($"delete from pos_product_inventory {delWhere};");
                delSql.Append($"delete from pos_product_unit {delWhere};");
                delSql.Append($"delete from product_category_relation {delWhere};");
                // The result is true only when the reported row count is above zero. Exceptions
                // are swallowed and reported as false, without logging.
                var rows = await _db.ExecuteNonQueryAsync(delSql.ToString());
                isDel = rows > 0;
                _logger.Info($"删除商品相关表无效数据行数：{rows}");
            }
            catch (Exception)
            {
                isDel = false;
            }
            return isDel;

        }

        /// <summary>
        /// 商品分类统计（销售中）
        /// </summary>
        /// <param name="IsWeight">true 时只统计称重类商品（含隔离包商品）</param>
        /// <returns></returns>
        public List<ProductCategorySumDto> GetProductCategorySumModel(bool IsWeight)
        {
            // Counts products per category in the current tenant and store. Categories are the
            // base table and everything else is LEFT JOINed, so an empty category still appears
            // with Count 0, because count(p.id) skips nulls.
            var strSql = @"select p_category.id,p_category.parentId, p_category.PcName,p_category.PcLevel,count(p.id) as Count
                        from pos_product_category p_category
                        LEFT JOIN product_category_relation pc_relation ON pc_relation.categoryId = p_category.id AND pc_relation.dataStatus !=99  
                        LEFT JOIN pos_product_store_relation ps ON ps.specId = pc_relation.specId AND ps.spStatus = 1  
                        LEFT JOIN pos_product p ON ps.productId = p.id AND p.pStatus <> 99 AND p.barCode NOT IN ('999999', '999998')
                        ";
            // The weight condition is appended to the last join's ON clause, not to WHERE. It
            // limits which products are counted without removing any category.
            if (IsWeight)
            {
                strSql += " and (p.weightWay = 1 or p.slaveProductType='11') ";
            }
            strSql += $@" where p_category.datastatus in (1,0) 
                        AND p_category.tenantId={Global.UserInfo.user_info.tenantId} 
                        AND p_category.storeId={Global.UserInfo.user_info.storeId}  
                        AND p_category.pcType=0 
                        group by p_category.id,p_category.parentId, p_category.PcName,p_category.PcLevel
                        order by p_category.ShowNumber ;";
            // Rows come back in the categories' ShowNumber order.
            return _db.SelectList<ProductCategorySumDto>(strSql);
        }
    }
}
