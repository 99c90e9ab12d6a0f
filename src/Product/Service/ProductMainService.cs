/*
 * Builds SQL text that lists a store's products one page at a time and runs it, with filters for
 * shelf status, product kind, category or label, free text and sort order. It also answers a few
 * lookups: a product id from a secondary barcode, product counts per kind, and a salable-status
 * SQL fragment. Each search method assembles a FROM clause, a WHERE clause, a column list, an
 * ORDER BY and a LIMIT/OFFSET as strings. It then runs a list query and a separate count query
 * through the shared DBHelper and returns the rows, with the total passed back through the out
 * parameter. SearchProductsPageing and SearchAIProductsPageing rely on their private Build
 * helpers, while SearchProductsPaging builds its SQL inline and takes tenant and store from
 * Global.UserInfo. SearchProductsPaging and SearchProductsPageing then call SelectBarCode once per
 * returned row to attach that product's extra barcodes.
 */
using Infrastructure.Interfaces;
using Enums = Infrastructure.Enums;
using Cashier.Common.Config;
using Product.Model.Product;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dapper;
using Infrastructure.DTO.Product;
using Prism.Events;
using Product.Core;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Data.Sql;
using Product.Model;
using Cashier.Dtos.Param;
using Cashier.Common.Global;
using Product.Data.DAL;

namespace Product.Service
{
    /// <summary>
    /// Keeps no state beyond the three injected collaborators, so every call builds its SQL only
    /// from its arguments and from global settings.
    /// </summary>
    public  class ProductMainService : IProductMainService
    {

      

        /// <summary>
        /// Runs every raw SQL string built here: SelectList for result rows and SelectOne for the
        /// single count row.
        /// </summary>
        private readonly DBHelper _db;
        /// <summary>
        /// Receives a timing line after each search and, when ApplicationConfig.Debug.IsPrintSql is
        /// on, the full list SQL.
        /// </summary>
        private readonly ILsLogger _logger;
        /// <summary>
        /// Used only by GetProductIdFromMultiCode, which looks up a product code row by a WHERE
        /// fragment.
        /// </summary>
        private readonly EntityBaseDAL<PosProductCode> _productCodeDal;

        /// <summary>
        /// Stores the injected dependencies as given; nothing is queried until a public method
        /// runs.
        /// </summary>
        public ProductMainService(
        ILsLogger logger,DBHelper db, 
        EntityBaseDAL<PosProductCode> productCodeDal)
        {
            this._logger = logger;
            this._productCodeDal = productCodeDal;
            this._db = db;
        }
        /// <summary>
        /// 条件分页查询
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="searchParam"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public List<ProductListInfo> SearchProductsPaging(int pageSize, int pageIndex, ProductMainSearchParam searchParam, out int totalCount)
        {
            // Started before any SQL is built, so the logged time covers string assembly, the
            // count query, the list query and the per-row barcode lookups.
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            totalCount = 0;
            // Extra join for labels, kept only when a LabelId is given; setting it to null
            // otherwise makes the concatenation below add nothing, since C# string concatenation
            // treats null as empty.
            string labelJoin = " LEFT JOIN product_category_relation pcr_label ON ppsr.specId = pcr_label.specId AND pcr_label.categoryId = p_category.id AND pcr_label.dataStatus=1  ";
            if (string.IsNullOrEmpty(searchParam.LabelId))
            {
                labelJoin = null;
            }
            // The count query and the list query share the same joins and the same WHERE head,
            // which ends in "AND ", so the next appended fragment must be a bare condition; the
            // status fragment fills that slot.
            string sSqlForTotalCount = "SELECT COUNT(*) AS totalcount FROM pos_product_store_relation ppsr INNER JOIN pos_product pp ON ppsr.productId = pp.id  left join product_category_relation pcr on pcr.specId = ppsr.specId AND pcr.dataStatus = '1' left JOIN pos_product_category p_category  ON pcr.categoryId = p_category.id AND p_category.dataStatus = '1' LEFT JOIN pos_product_unit ppu ON pp.unitId=ppu.id "
                + labelJoin
                + $"WHERE ppsr.tenantId={Global.UserInfo.user_info.tenantId} AND ppsr.storeId={Global.UserInfo.user_info.storeId} AND pp.barCode <>'999999' and pp.barCode <>'999998' AND pp.pStatus=1 AND ";
            // Unlike the count query, this also left-joins pos_product_extra to read
            // timePriceFlag; the selected column names are what the ProductListInfo rows are
            // filled from.
            string sSql = "SELECT ppsr.ProductId,ppsr.purPrice,ppsr.salePrice ,ppsr.vipPrice,ppsr.profitRate,pp.pName,pp.barCode,p_category.CategoryPath,pp.CoverImageAddress,ppu.PuName,pp.PType,pp.WeightWay,pp.PStatus,pp.MnemonicCode,ppsr.specId ,ppe.timePriceFlag ,pp.slaveProductType FROM pos_product_store_relation ppsr LEFT JOIN pos_product_extra ppe ON ppe.productId==ppsr.productId INNER JOIN pos_product pp ON ppsr.productId = pp.id  left join product_category_relation pcr on pcr.specId = ppsr.specId AND pcr.dataStatus = '1' left JOIN pos_product_category p_category  ON pcr.categoryId = p_category.id AND p_category.dataStatus = '1' LEFT JOIN pos_product_unit ppu ON pp.unitId=ppu.id "
                + labelJoin
                + $"WHERE ppsr.tenantId={Global.UserInfo.user_info.tenantId} AND ppsr.storeId={Global.UserInfo.user_info.storeId} AND pp.barCode <>'999999' and pp.barCode <>'999998' AND  pp.pStatus=1 AND ";

            // Always appended first after the trailing AND. Normal gives "ppsr.spStatus =1" and
            // Lower gives "=0"; for any other status the bare column expression stays as the
            // condition.
            string sWhereProductStatus = " ppsr.spStatus ";//商品列表是否上下架

            if (searchParam.ProductStatus == Enums.ProductStatus.Normal)
            {
                //上架
                sWhereProductStatus += " =1   ";
            }
            else if (searchParam.ProductStatus == Enums.ProductStatus.Lower)
            {
                //下架
                sWhereProductStatus += " =0   ";
            }
            string pcLevelType = null;
            // Skipped only when the level is First and TypeId is 0. For First with TypeId 12 the
            // filter is "p_category.parentId=12", which matches child categories; for any other
            // level it is "p_category.id=12", one exact category.
            if (searchParam.CategoryLevel != Enums.ProductCategoryLevelType.First || searchParam.TypeId != 0)
            {
                pcLevelType = searchParam.CategoryLevel == Enums.ProductCategoryLevelType.First ? $" AND p_category.parentId={searchParam.TypeId.ToString()} " : $" AND p_category.id={searchParam.TypeId.ToString()} ";
            }
            string weightWay = null;
            // Each kind maps to one pType/weightWay test; a kind not listed leaves weightWay null,
            // and concatenating it adds nothing.
            if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Nomorl)
            {
                weightWay = " AND  pp.pType = 0 AND pp.weightWay =0 ";
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Number)
            {
                weightWay = " AND  pp.weightWay =2 ";
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Weight)
            {
                weightWay = " AND  pp.weightWay =1 ";
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Combination)
            {
                weightWay = " AND  pp.pType = 2 ";
            }
            string lables = null;
            // With a LabelId the joined category must be that id; without one only categories with
            // PcType 0 pass, so products with no category row drop out despite the LEFT JOIN.
            if (!string.IsNullOrEmpty(searchParam.LabelId))
            {
                lables = $" AND  p_category.id={searchParam.LabelId.ToLong()} ";
            }
            else
            {
                lables = $" AND  p_category.PcType=0 ";
            }
            string sSearch = null;
            if (!string.IsNullOrEmpty(searchParam.SearchText))
            {
                // The escaped text goes inside '%...%', so a substring anywhere in name, barcode,
                // mnemonic code or pinyin code matches.
                var escapedText = searchParam.SearchText.Escape();
                sSearch = $" AND (pp.pName LIKE '%{escapedText}%' OR pp.barCode LIKE '%{escapedText}%' OR pp.mnemonicCode LIKE '%{escapedText}%' OR pp.pinyinCode LIKE '%{escapedText}%' )";
            }
            string sSort = null;
            // A null Sort means no user choice and falls back to newest first; otherwise true
            // gives ASC and false DESC, and a SortName other than the three prices sorts by
            // createDate.
            if (searchParam.Sort != null)
            {
                sSort = " ORDER BY ppsr.";
                switch (searchParam.SortName)
                {
                    case ProductListEnum.销售价:
                        sSort += "salePrice ";
                        break;
                    case ProductListEnum.会员价:
                        sSort += "vipPrice ";
                        break;
                    case ProductListEnum.进货价:
                        sSort += "purPrice ";
                        break;
                    default:
                        sSort += "createDate ";
                        break;
                }
                if (searchParam.Sort.Value)
                {
                    sSort += "ASC ";
                }
                else
                {
                    sSort += "DESC ";
                }
            }
            else
            {
                sSort = " ORDER BY ppsr.createDate DESC ";
            }
            // pageIndex is zero-based here: pageSize 15 with pageIndex 2 gives "LIMIT 15 OFFSET
            // 30", which is the third page.
            string paging = $"LIMIT {pageSize} OFFSET {(pageIndex) * pageSize}";
            // The count gets every filter but neither sort nor paging, so totalCount is the size
            // of the whole filtered set, not of the page.
            sSqlForTotalCount = sSqlForTotalCount + sWhereProductStatus + pcLevelType + weightWay + lables + sSearch;
            ProductListCount pageCountList = _db.SelectOne<ProductListCount>(sSqlForTotalCount);
            totalCount = pageCountList.TotalCount;//总个数

            // Order matters: filters first, then ORDER BY, then LIMIT/OFFSET, because paging has
            // to apply to the sorted rows.
            sSql = sSql + sWhereProductStatus + pcLevelType + weightWay + lables + sSearch + sSort + paging;


            List<ProductListInfo> productList = new List<ProductListInfo>();

            productList = _db.SelectList<ProductListInfo>(sSql);
            if (productList != null)
            {
                // One extra query per returned row fills CodeString, so a page of 15 rows costs 15
                // more round trips.
                foreach (var item in productList)
                {
                    var barCodeList = SelectBarCode(item.ProductId);
                    item.CodeString = barCodeList;
                }
            }
            stopwatch.Stop();
            _logger.Info($"商品查询sql耗时：{stopwatch.ElapsedMilliseconds}ms");

            return productList;
        }
        /// <summary>
        /// 查询商品多编码
        /// </summary>
        /// <param name="id">商品id</param>
        /// <returns></returns>
        
        public List<string> SelectBarCode(long id)
        {
            // Reads only codes with dataStatus 1 for the given product id, one string per code
            // row.
            string sSql = $"SELECT ppc.barCode FROM pos_product_code ppc WHERE productId = {id} AND dataStatus=1;";
            return _db.SelectList<string>(sSql);
        }

        /// <summary>
        /// 条件分页查询
        /// </summary>
        /// <param name="pageSize">默认是15条</param>
        /// <param name="pageIndex">从1开始</param>
        /// <param name="searchParam"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public List<ProductListInfo> SearchProductsPageing(int pageSize,
            int pageIndex, ProductMainSearchParam searchParam, out int totalCount)
        {
            // Callers pass pageIndex starting at 1 here, unlike SearchProductsPaging, which starts
            // at 0.
            totalCount = 0;
            var sw = System.Diagnostics.Stopwatch.StartNew();
            // FROM and WHERE come from BuildSearchCondition and the column list from
            // BuildQueryFields; the ORDER BY built below refers to aliases ps, p and ppi, which
            // BuildTables must keep defining.
            var (queryTablesClause,whereClause) = BuildSearchCondition(searchParam);
            string textFieldList = BuildQueryFields();
            var orderBy = "";
            if (searchParam.Sort!=null)
            {
                switch (searchParam.SortName)
                {
                    case ProductListEnum.销售价:
                        if(searchParam.Sort.Value)
                        {
                            orderBy = "ps.salePrice ASC ";
                        }
                        else
                        {
                            orderBy = "ps.salePrice DESC ";
                        }
                        break;
                    case ProductListEnum.会员价:
                        if(searchParam.Sort.Value)
                        {
                            orderBy = "ps.vipPrice ASC ";
                        }
                        else
                        {
                            orderBy = "ps.vipPrice DESC ";
                        }
                        break;
                    case ProductListEnum.进货价:
                        var priceModel = "avgPurchasePrice";
                        // Purchase-price sorting reads the inventory table, not ps.purPrice. It
                        // uses lastPurchasePrice when Global.InventoryCache exists and its
                        // SalePriceMode is 1, and avgPurchasePrice otherwise, including when the
                        // cache is null.
                        if((Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1))
                        {
                            priceModel = "lastPurchasePrice";
                        }
                        if(searchParam.Sort.Value)
                        {
                            orderBy = "ppi."+ priceModel + " ASC ";
                        }
                        else
                        {
                            orderBy = "ppi."+ priceModel + " DESC ";
                        }
                        break;
                    // 库存 sorts by ppi.invQuantity; rows without an inventory record carry null
                    // there because ppi is a LEFT JOIN.
                    case ProductListEnum.库存:
                        if(searchParam.Sort.Value)
                        {
                            orderBy = "ppi.invQuantity ASC ";
                        }
                        else
                        {
                            orderBy = "ppi.invQuantity DESC ";
                        }
                        break;
                    // Any other SortName, like a null Sort, falls back to newest product first by
                    // p.createDate.
                    default:
                        orderBy = "p.createDate DESC ";
                        break;
                }
               
            }
            else
            {
                orderBy = "p.createDate DESC ";
            }
            var paging = "";
            // A pageSize of -1 turns paging off and returns every matching row; otherwise page 1
            // of size 15 is "LIMIT 15 OFFSET 0" and page 3 is "OFFSET 30".
            if (pageSize != -1)
            {
                paging = $"LIMIT {pageSize} OFFSET {(pageIndex - 1) * pageSize}";
            }

            var finalSql = "";
            var finalCountSql = "";
            // With search text, both queries gain a relevance column, and the user's sort becomes
            // secondary to it.
            if (searchParam.SearchText.IsNotNullAndEmpty())
            {
                // orderBy is set on every path above, so the comma is always added: a salePrice
                // DESC choice ends up as "matchingScore asc ,ps.salePrice DESC ".
                orderBy = orderBy.IsNullOrEmpty()?"":"," + orderBy;
                orderBy = "matchingScore asc " + orderBy;
                var escapedSearch = searchParam.SearchText.Escape();
              
                // matchingScore ranks rows: 0 when name, mnemonic code or pinyin code equals the
                // text, 1 when the mnemonic code contains it, 2 when the name starts with it, 99
                // otherwise. like() takes the pattern first and the value second; the WHERE has
                // already limited rows to matches, so the score only orders them.
                finalSql=   $@"
                SELECT 
	                case 
		                when ({TableAlias.Product}.pName='{escapedSearch}' OR {TableAlias.Product}.mnemonicCode='{escapedSearch}'  OR {TableAlias.Product}.pinyinCode='{escapedSearch}' ) THEN 0
		                when like('%{escapedSearch}%', {TableAlias.Product}.mnemonicCode) then 1
		                when like('{escapedSearch}%', {TableAlias.Product}.pName) then 2
		                ELSE 99 end as matchingScore,
	               {textFieldList} {queryTablesClause} {whereClause} order by {orderBy} {paging}";

                // Repeats the score expression and the same FROM and WHERE but has no paging, so
                // its single row carries the total over all matching rows.
                finalCountSql=   $@"
                SELECT 
	                case 
		                when ({TableAlias.Product}.pName='{escapedSearch}' OR {TableAlias.Product}.mnemonicCode='{escapedSearch}' OR {TableAlias.Product}.pinyinCode= '{escapedSearch}' ) THEN 0
		                when like('%{escapedSearch}%', {TableAlias.Product}.mnemonicCode) then 1
		                when like('{escapedSearch}%', {TableAlias.Product}.pName) then 2
		                ELSE 99 end as matchingScore,
	               COUNT(*) AS totalcount {queryTablesClause} {whereClause} order by {orderBy}";
            }
            else
            {
                // Without search text no score column is computed, and the chosen or default ORDER
                // BY is used on its own.
                finalSql = $"SELECT  {textFieldList} {queryTablesClause} {whereClause} order by {orderBy} {paging}";
                finalCountSql = $"SELECT  COUNT(*) AS totalcount {queryTablesClause} {whereClause} order by {orderBy}";
            }

            // Only the list SQL is logged, not the count SQL.
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info($"构建商品查询sql:" + finalSql);
            }
            var productList = _db.SelectList<ProductListInfo>(finalSql);
          
   
            // 获取总记录数（此时已经过滤）
            var pageCountList = _db.SelectOne<ProductListCount>(finalCountSql);
            // totalCount stays 0 when the count query yields no row.
            if (pageCountList != null)
            {
                totalCount = pageCountList.TotalCount;
            }
       
            // Same per-row barcode fill as in SearchProductsPaging: each row returned here gets
            // its own SelectBarCode call.
            if (productList != null)
            {
                foreach (var item in productList)
                {
                    var barCodeList = SelectBarCode(item.ProductId);
                    item.CodeString = barCodeList;

                }
            }
            sw.Stop();
            _logger.Info($"商品查询sql耗时：{sw.ElapsedMilliseconds}ms");
            return productList;
        }

        /// <summary>
        /// 构建搜索条件
        /// </summary>
        /// <param name="searchParam">搜索参数（空值自动忽略）</param>
        /// <returns>SQL条件字符串</returns>
        private (string queryTablesClause, string whereClause) BuildSearchCondition(ProductMainSearchParam searchParam)
        {
            // The conditions are joined with " AND " at the end, so each entry must be a complete
            // condition on its own; entries that contain OR are wrapped in parentheses for that
            // reason.
            var tableDefinitionAccumulator = new List<string>();
            var sqlConditions = new List<string>();
            var tables= BuildTables(searchParam.LabelId.ToLong());
            tableDefinitionAccumulator.Add(tables);
      
            // 基础条件（始终添加）
           
            sqlConditions.Add($"{TableAlias.Product}.pStatus <> 99");
            // Together with the pStatus test just above, this is added unconditionally, so the
            // returned clause always starts with "WHERE".
            sqlConditions.Add($"{TableAlias.Product}.barCode NOT IN ('999999', '999998')");

            // 商品状态过滤（ENUM类型）
            if (searchParam.ProductStatus == Enums.ProductStatus.Normal)
            {
                // Normal requires spStatus 1 and Lower spStatus 0; any other status leaves shelf
                // state unfiltered.
                sqlConditions.Add("ps.spStatus = 1");
            }
            else if (searchParam.ProductStatus == Enums.ProductStatus.Lower)
            {
                sqlConditions.Add($"ps.spStatus = 0");
            }

            

            // Single-kind filter. Nomorl needs both weightWay 0 and pType 0, so a combination
            // product with weightWay 0 is excluded from it.
            if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Nomorl)
            {
               
                sqlConditions.Add("p.weightWay IN (0) AND p.pType IN (0)");
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Number)
            {
               
                sqlConditions.Add("p.weightWay IN (2)");
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Weight)
            {
                sqlConditions.Add($"p.weightWay IN (1)");
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Combination)
            {
                
                sqlConditions.Add("p.pType IN (2)");
            }
            // The multi-kind list applies only with 1 to 3 entries or more than 4; exactly 4
            // counts as every kind and adds nothing. When both the single kind and the list are
            // set, their conditions are ANDed.
            if (searchParam.PrudouctDefultTypes != null&& searchParam.PrudouctDefultTypes.Count>0&& searchParam.PrudouctDefultTypes.Count!=4)
            {
                var innerTypes = new List<string>();
                foreach (var type in searchParam.PrudouctDefultTypes)
                {
                    if (type == Enums.PrudouctDefultType.Nomorl)
                    {

                        // Parenthesised so the inner AND stays bound when the parts are joined
                        // with OR: [Nomorl, Weight] becomes "((p.weightWay IN (0) AND p.pType IN
                        // (0)) or p.weightWay IN (1))".
                        innerTypes.Add("(p.weightWay IN (0) AND p.pType IN (0))");
                    }
                    else if (type == Enums.PrudouctDefultType.Number)
                    {

                        innerTypes.Add("p.weightWay IN (2)");
                    }
                    else if (type == Enums.PrudouctDefultType.Weight)
                    {
                        innerTypes.Add("p.weightWay IN (1)");
                    }
                    else if (type == Enums.PrudouctDefultType.Combination)
                    {

                        innerTypes.Add("p.pType IN (2)");
                    }
                }
                // A list whose entries match none of the four kinds adds nothing, rather than an
                // empty "()".
                if (innerTypes.Count > 0)
                {
                    sqlConditions.Add($"({string.Join(" or ", innerTypes)})");
                }

            }
            // 分类ID过滤
            if (!string.IsNullOrEmpty(searchParam.LabelId))
            {
                // With a LabelId the product needs a category relation to that id; without one
                // only categories with PcType 0 count. Both tests touch LEFT JOINed tables, so
                // rows with no matching category relation are removed.
                sqlConditions.Add($"pc_relation.categoryId = {searchParam.LabelId.ToLong()}");
            }
            else
            {
                sqlConditions.Add($"p_category.PcType = 0");
            }
            // 分类层级过滤
            if (searchParam.CategoryLevel != Enums.ProductCategoryLevelType.First || searchParam.TypeId != 0)
            {
                // Non-First levels match one exact category id. First with TypeId 12 gives
                // "(p_category.parentId = 12 OR p_category.id = 12)", matching the parent and its
                // direct children; First with TypeId 0 adds nothing.
                if (searchParam.CategoryLevel != Enums.ProductCategoryLevelType.First)
                {
                    var likeSql = SqlHelper.CovnertLeftLikeToComparision("p_category.categoryId", searchParam.TypeId.ToString());
                    sqlConditions.Add($"p_category.id = {searchParam.TypeId}");
                }
                else
                {
                    sqlConditions.Add($" (p_category.parentId = {searchParam.TypeId} OR p_category.id = {searchParam.TypeId})");
                }
               
            }

            // 搜索文本过滤（多条件OR组合）
            if (searchParam.SearchText.IsNotNullAndEmpty())
            {
                // The trimmed keyword is what gets escaped and placed into each pattern below.
                var keyword = searchParam.SearchText.Trim();
              
                if (!string.IsNullOrEmpty(searchParam.SearchText))
                {
                    var escapedWord = keyword.Escape();

                    // Matches a substring of the name fields, barcode, subNo, pinyin or mnemonic
                    // code, or of any code row for the product in pos_product_code. The EXISTS
                    // subquery adds no rows of its own, so a product with several matching codes
                    // is not repeated by it.
                    sqlConditions.Add($@"({TableAlias.Product}.pName like '%{escapedWord}%' or 
                                          {TableAlias.Product}.shortName like '%{escapedWord}%' or 
                                          {TableAlias.Product}.english like '%{escapedWord}%' or 
                                          {TableAlias.Product}.barCode like '%{escapedWord}%' or 
                                          {TableAlias.Product}.subNo like '%{escapedWord}%' or 
                                          {TableAlias.Product}.pinyinCode like '%{escapedWord}%' or 
                                          {TableAlias.Product}.mnemonicCode like '%{escapedWord}%' or
                                          EXISTS (
                                                SELECT 1 
                                                FROM pos_product_code {TableAlias.ProductCode} 
                                                WHERE {TableAlias.ProductCode} .productId = p.id 
                                                  AND {TableAlias.ProductCode} .barCode LIKE '%{escapedWord}%' )
                                        )");
                }
            }


            if (searchParam.CategoryIds != null && searchParam.CategoryIds.Any())
            {
                // Ids are written as bare numbers, so [3, 8] gives "pc_relation.categoryId in (3,
                // 8)"; a null or empty list adds nothing.
                var categoryIds = string.Join(", ", searchParam.CategoryIds.Select(id => $"{id}"));
                sqlConditions.Add($"pc_relation.categoryId in ({categoryIds})");
            }

            if (searchParam.ProductBarCodes != null && searchParam.ProductBarCodes.Any())
            {
                // Each barcode is turned into text, its single quotes are doubled and it is
                // wrapped in quotes, so ["A'1", "B"] becomes "'A''1', 'B'".
                var barcodeList = string.Join(", ", searchParam.ProductBarCodes.Select(bc => $"'{Convert.ToString(bc)?.Replace("'", "''")}'"));
                sqlConditions.Add($"{TableAlias.Product}.barCode in ({barcodeList})");
            }
            // 返回标准化WHERE子句
            return (String.Join(" \n", tableDefinitionAccumulator.Distinct()),sqlConditions.Any() ? $"WHERE {string.Join(" AND ", sqlConditions)}" : "");
        }

        /// <summary>
        /// 构建查询字段列表
        /// </summary>
        private string BuildQueryFields()
        {
            // The column names, including the aliases supplierCode, supplierName and categoryId,
            // name the result columns, and each table alias used here must be one that BuildTables
            // joins.
            var fields = new StringBuilder();
            fields.Append($"ps.specId,");

            fields.Append($"ps.tenantId,");
            fields.Append($"ps.storeId,");
            fields.Append($"{TableAlias.Product}.pType,");
        
            fields.Append($"{TableAlias.Product}.barCode,");
            
            fields.Append($"{TableAlias.ProductExtra}.scaleBarCode,");
            fields.Append($"{TableAlias.Product}.subNo,");
            fields.Append($"{TableAlias.Product}.pName,");
            fields.Append($"{TableAlias.Product}.mnemonicCode,");
            fields.Append($"{TableAlias.Product}.slaveProductType,");
            fields.Append($"ps.productId,");
            fields.Append($"{TableAlias.ProductSpec}.specName,");
          
            fields.Append($"{TableAlias.Product}.unitId,");
            fields.Append($"{TableAlias.ProductUnit}.puName,");
            fields.Append($"{TableAlias.ProductBrand}.id,");
            fields.Append($"{TableAlias.ProductBrand}.pbName,");
            
            fields.Append($"{TableAlias.Product}.supplierId,");
            fields.Append($"{TableAlias.Supplier}.sNo as supplierCode,");
            fields.Append($"{TableAlias.Supplier}.sName as supplierName,");
            fields.Append($"{TableAlias.CategoryPc}.id as categoryId,");
            fields.Append($"{TableAlias.CategoryPc}.pcName,");
            fields.Append($"{TableAlias.CategoryPc}.pcNo,");

            fields.Append($"{TableAlias.CategoryPc}.categoryPath,");

            fields.Append($"{TableAlias.Product}.weightWay,");
         
            fields.Append($"{TableAlias.Product}.pStatus,");
      
            fields.Append($"{TableAlias.ProductExtra}.timePriceFlag,");
            
            fields.Append($"{TableAlias.Product}.pointValue,");
            
            fields.Append($"{TableAlias.Product}.steelyardCode,");
            fields.Append($"{TableAlias.ProductExtra}.productArea,");
            fields.Append($"{TableAlias.ProductExtra}.productionDate,");

            fields.Append($"{TableAlias.ProductExtra}.expire,");
            fields.Append($"{TableAlias.ProductExtra}.expireDays,");


            fields.Append($"{TableAlias.Product}.coverImageAddress,");

            fields.Append($"ps.salePrice,");
            fields.Append($"ps.vipPrice,");
            fields.Append($"ps.purPrice,");
            fields.Append($"ps.postPrice,");
            fields.Append($"ps.profitRate,");
            fields.Append($"ps.taxCode,");
            fields.Append($"ps.taxRate,");
            fields.Append($"ps.taxGoodsName,");

            fields.Append($"ps.createUser,");
            fields.Append($"ps.createDate,");
            fields.Append($"ps.modifyDate,");
            fields.Append($"{TableAlias.ProductExtra}.allowDecimal,");
            fields.Append($"{TableAlias.ProductExtra}.barcodeLabel,");
            fields.Append($"{TableAlias.ProductExtra}.packageType,");
            fields.Append($"{TableAlias.ProductExtra}.specType,");
            fields.Append($"{TableAlias.ProductInv}.avgPurchasePrice,");
            fields.Append($"{TableAlias.ProductInv}.LastPurchasePrice,");
            fields.Append($"{TableAlias.ProductInv}.invQuantity,");
            var ret = fields.ToString();
            // Every Append ends with a comma, so the last one is cut to leave a valid column list.
            if (ret.EndsWith(","))
            {
                ret= ret.Substring(0, ret.Length - 1);
            }
            return ret;
        }
        

        /// <summary>
        /// 通过多编码获取商品id
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public long GetProductIdFromMultiCode(string code)
        {
            // A null or empty code returns 0 without touching the database.
            if(code.IsNullOrEmpty())
            {
                return 0;
            }
            // Single quotes are doubled before the code goes into the WHERE text, so "A'B" becomes
            // barcode='A''B'; only rows with dataStatus 1 match.
            var dr=this._productCodeDal.GetByWhere($"barcode='{code.Replace("'", "''")}' and dataStatus=1");
            // A missing row also gives 0, the same result as an empty code, so callers cannot tell
            // the two apart.
            return dr?.ProductId??0;
        }
        #region 列表查询
        /// <summary>
        /// 获得商品查询可用状态
        /// </summary>
        /// <param name="tableAlias"></param>
        /// <returns></returns>
        public string GetProductSalableStatusCond(string tableAlias = "")
        {
            // With alias "p" the result is "p.pStatus in (1,4)"; without one the column is left
            // unqualified for queries where pStatus is unambiguous.
            if (!tableAlias.IsNullOrEmpty())
            {
                return tableAlias + ".pStatus in (1,4)";

            }
            return "pStatus in (1,4)";
        }
        private string BuildTables(long pcType = 0)
        {
            // pos_product_store_relation (ps) drives the query and pos_product is inner joined, so
            // only products with a store row appear; every other table is LEFT JOINed and gives
            // nulls when no active row exists. p_supplier joins through p_ext.mainSupplierId, so
            // it must stay after the p_ext join.
            StringBuilder sb = new StringBuilder();
            sb.Append(" FROM pos_product_store_relation ps");
            sb.Append($" INNER JOIN pos_product p ON ps.productId = {TableAlias.Product}.id");
            // Relations with dataStatus 99 are skipped, and categories are accepted with
            // dataStatus '1' or '0'.
            sb.Append(" LEFT JOIN product_category_relation pc_relation  ON ps.specId = pc_relation.specId AND (pc_relation.dataStatus !=99 )");
            sb.Append($" LEFT JOIN pos_product_category p_category  ON pc_relation.categoryId = p_category.id AND (p_category.dataStatus = '1' OR p_category.dataStatus = '0' )");


            sb.Append($" LEFT JOIN pos_product_brand p_b ON p.brandId = p_b.id AND  p_b.dataStatus = '1'");
            sb.Append($" LEFT JOIN pos_product_unit p_unit  ON p.unitId = p_unit.id AND  p_unit.dataStatus = '1'");
            sb.Append($" LEFT JOIN pos_product_extra p_ext  ON p.id = p_ext.productId AND  p_ext.dataStatus = '1'");
            sb.Append($" LEFT JOIN pos_product_spec p_spec  ON ps.specId = p_spec.id AND  p_spec.psStatus = '1'");
            sb.Append(" LEFT JOIN pos_product_inventory ppi  ON ps.specId = ppi.productSpecId AND  ppi.dataStatus!= 99");
            sb.Append(" LEFT JOIN pos_supplier p_supplier  ON p_ext.mainSupplierId = p_supplier.Id AND  p_supplier.dataStatus!= 99");
            return sb.ToString();
        }
        #endregion



        /// <summary>
        /// Same flow as SearchProductsPageing, but with the narrower AI column list and tables, a
        /// sort by pc_ai.learn for 高频商品, and no per-row barcode fill. pageIndex starts at 1, and a
        /// pageSize of -1 returns all rows.
        /// </summary>
        public List<ProductListInfo> SearchAIProductsPageing(int pageSize,
           int pageIndex, ProductMainSearchParam searchParam, out int totalCount)
        {
            totalCount = 0;
            var sw = System.Diagnostics.Stopwatch.StartNew();
            var (queryTablesClause, whereClause) = BuildAISearchCondition(searchParam);
            string textFieldList = BuildAIQueryFields();
            var orderBy = "";
            if (searchParam.Sort != null)
            {
                switch (searchParam.SortName)
                {
                    // 高频商品 with Sort true orders by pc_ai.learn ascending and with false
                    // descending; rows without a pc_ai match have a null learn value.
                    case ProductListEnum.高频商品:
                        if (searchParam.Sort.Value)
                        {
                            orderBy = "pc_ai.learn ASC ";
                        }
                        else
                        {
                            orderBy = "pc_ai.learn DESC ";
                        }
                        break;
                    default:
                        orderBy = "p.createDate DESC ";
                        break;
                  
                }

            }
            else
            {
                orderBy = "p.createDate DESC ";
            }
            var paging = "";
            if (pageSize != -1)
            {
                paging = $"LIMIT {pageSize} OFFSET {(pageIndex - 1) * pageSize}";
            }

            var finalSql = "";
            var finalCountSql = "";
            if (searchParam.SearchText.IsNotNullAndEmpty())
            {
                orderBy = orderBy.IsNullOrEmpty() ? "" : "," + orderBy;
                orderBy = "matchingScore asc " + orderBy;
                var escapedSearch = searchParam.SearchText.Escape();

                // Ranking here differs from SearchProductsPageing: pinyinCode is not tested for an
                // exact match, and rank 1 needs the mnemonic code to start with the text rather
                // than merely contain it.
                finalSql = $@"
                SELECT 
	                case 
		                when ({TableAlias.Product}.pName='{escapedSearch}' OR {TableAlias.Product}.mnemonicCode='{escapedSearch}') THEN 0
		                when like('{escapedSearch}%', {TableAlias.Product}.mnemonicCode) then 1
		                when like('{escapedSearch}%', {TableAlias.Product}.pName) then 2
		                ELSE 99 end as matchingScore,
	               {textFieldList} {queryTablesClause} {whereClause} order by {orderBy} {paging}";

                finalCountSql = $@"
                SELECT 
	                case 
		                when ({TableAlias.Product}.pName='{escapedSearch}' OR {TableAlias.Product}.mnemonicCode='{escapedSearch}') THEN 0
		                when like('{escapedSearch}%', {TableAlias.Product}.mnemonicCode) then 1
		                when like('{escapedSearch}%', {TableAlias.Product}.pName) then 2
		                ELSE 99 end as matchingScore,
	               COUNT(*) AS totalcount {queryTablesClause} {whereClause} order by {orderBy}";
            }
            else
            {
               
                finalSql = $"SELECT  {textFieldList} {queryTablesClause} {whereClause} order by {orderBy} {paging}";
                finalCountSql = $"SELECT  COUNT(*) AS totalcount {queryTablesClause} {whereClause} order by {orderBy}";
            }

            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info($"构建商品查询sql:" + finalSql);
            }
            var productList = _db.SelectList<ProductListInfo>(finalSql);


            // 获取总记录数（此时已经过滤）
            var pageCountList = _db.SelectOne<ProductListCount>(finalCountSql);
            // totalCount stays 0 when the count query yields no row.
            if (pageCountList != null)
            {
                totalCount = pageCountList.TotalCount;
            }

            sw.Stop();
            _logger.Info($"商品查询sql耗时：{sw.ElapsedMilliseconds}ms");
            return productList;
        }
        /// <summary>
        /// Columns reference only ps, p and pc_ai, which are the aliases BuildAITables joins; the
        /// trailing comma is cut as in BuildQueryFields.
        /// </summary>
        private string BuildAIQueryFields()
        {
            var fields = new StringBuilder();
            fields.Append($"ps.specId,");
            fields.Append($"p.pName,");
            fields.Append($"ps.productId,");
            fields.Append($"p.coverImageAddress,");
            fields.Append($"pc_ai.learn,");
            fields.Append($"p.barCode,");
            fields.Append($"p.steelyardCode,");
            var ret = fields.ToString();
            if (ret.EndsWith(","))
            {
                ret = ret.Substring(0, ret.Length - 1);
            }
            return ret;
        }
        /// <summary>
        /// Mirrors BuildSearchCondition for shelf status, single kind, category level and text,
        /// with these differences: no multi-kind list and no CategoryIds or ProductBarCodes
        /// filters. LabelId is matched on p_category.id, pinyinCode matches only as a prefix, and
        /// pos_product_code barcodes are not searched.
        /// </summary>
        private (string queryTablesClause, string whereClause) BuildAISearchCondition(ProductMainSearchParam searchParam)
        {
            var tableDefinitionAccumulator = new List<string>();
            var sqlConditions = new List<string>();
            var tables = BuildAITables();
            tableDefinitionAccumulator.Add(tables);

            // 基础条件（始终添加）

            sqlConditions.Add($"{TableAlias.Product}.pStatus <> 99");
            // As in the main builder, these base conditions guarantee the WHERE clause is always
            // present.
            sqlConditions.Add($"{TableAlias.Product}.barCode NOT IN ('999999', '999998')");

            // 商品状态过滤（ENUM类型）
            if (searchParam.ProductStatus == Enums.ProductStatus.Normal)
            {
                sqlConditions.Add("ps.spStatus = 1");
            }
            else if (searchParam.ProductStatus == Enums.ProductStatus.Lower)
            {
                sqlConditions.Add($"ps.spStatus = 0");
            }
      

       

            if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Nomorl)
            {

                sqlConditions.Add("p.weightWay IN (0) AND p.pType IN (0)");
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Number)
            {

                sqlConditions.Add("p.weightWay IN (2)");
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Weight)
            {
                sqlConditions.Add($"p.weightWay IN (1)");
            }
            else if (searchParam.PrudouctDefultType == Enums.PrudouctDefultType.Combination)
            {

                sqlConditions.Add("p.pType IN (2)");
            }
            // 分类ID过滤
            if (!string.IsNullOrEmpty(searchParam.LabelId))
            {
                // LabelId is converted with ToLong and compared with the joined category's own id,
                // not with the relation's categoryId.
                sqlConditions.Add("p_category.id = " + searchParam.LabelId.ToLong());
            }
            else
            {
                sqlConditions.Add("p_category.PcType = 0");
            }
            // 分类层级过滤
            if (searchParam.CategoryLevel != Enums.ProductCategoryLevelType.First || searchParam.TypeId != 0)
            {
                if (searchParam.CategoryLevel != Enums.ProductCategoryLevelType.First)
                {
                    var likeSql = SqlHelper.CovnertLeftLikeToComparision("p_category.categoryId", searchParam.TypeId.ToString());
                    sqlConditions.Add($"p_category.id = {searchParam.TypeId}");
                }
                else
                {
                    sqlConditions.Add($" (p_category.parentId = {searchParam.TypeId} OR p_category.id = {searchParam.TypeId})");
                }

            }

            // 搜索文本过滤（多条件OR组合）
            if (searchParam.SearchText.IsNotNullAndEmpty())
            {
                var keyword = searchParam.SearchText.Trim();

                if (!string.IsNullOrEmpty(searchParam.SearchText))
                {
                    var escapedWord = keyword.Escape();

                    sqlConditions.Add($@"({TableAlias.Product}.pName like '%{escapedWord}%' or 
                                          {TableAlias.Product}.shortName like '%{escapedWord}%' or 
                                          {TableAlias.Product}.english like '%{escapedWord}%' or 
                                          {TableAlias.Product}.barCode like '%{escapedWord}%' or 
                                          {TableAlias.Product}.subNo like '%{escapedWord}%' or 
                                          {TableAlias.Product}.pinyinCode like '{escapedWord}%' or 
                                          {TableAlias.Product}.mnemonicCode like '%{escapedWord}%')");
                }
            }


            // 返回标准化WHERE子句
            return (String.Join(" \n", tableDefinitionAccumulator.Distinct()), sqlConditions.Any() ? "WHERE " + string.Join(" AND ", sqlConditions) : "");
        }
        private string BuildAITables()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" FROM pos_product_store_relation ps");
            sb.Append($" INNER JOIN pos_product p ON ps.productId = {TableAlias.Product}.id");
            // The spStatus test sits in the join condition, so a store row that is not on shelf
            // keeps its product row but gets null pc_ai columns, unless the WHERE also filters on
            // spStatus.
            sb.Append(" LEFT JOIN pos_product_ai pc_ai  ON ps.specId = pc_ai.specId AND  ps.spStatus = '1'");
            sb.Append(" LEFT JOIN product_category_relation pc_relation  ON pc_relation.specId = ps.specId AND (pc_relation.dataStatus != '99' )");
            sb.Append($" left JOIN pos_product_category p_category  ON pc_relation.categoryId = p_category.id AND (p_category.dataStatus = '1' OR p_category.dataStatus = '0' )");
          
            return sb.ToString();
        }

       



#region 获取商品类型列表
        /// <summary>
        /// 获取商品类型列表
        /// </summary>
        public List<ProductTypeItem> GetProductTypeList(bool isWeight)
        {
            
            // CASE branches are tested in order, so weightWay wins over pType. weightWay 0 with
            // pType 0 gives Id 1, weightWay 2 gives 3, and weightWay 1 gives 2 even when pType is
            // 2; pType 2 gives 4 only when weightWay is neither 1 nor 2. A product matching no
            // branch gets a null Id and Name, and COUNT(DISTINCT p.id) counts each product once
            // despite several spec or category rows.
            string SqlGetProductTypeList = $@"SELECT case when p.weightWay = 0 and p.pType=0 then 1 
                when p.weightWay = 2 then 3
                when p.weightWay = 1 then 2
                when p.pType = 2 then 4  END AS Id,
                case when p.weightWay = 0 and p.pType=0 then '标品' 
                when p.weightWay = 2 then '计数'
                when p.weightWay = 1 then '称重'
                when p.pType = 2 then '组合商品'  END AS Name,   
                COUNT(DISTINCT p.id) as ProductCount
                FROM pos_product_store_relation ps 
                INNER JOIN pos_product p ON ps.productId = p.id 
                LEFT JOIN product_category_relation pc_relation  ON ps.specId = pc_relation.specId AND (pc_relation.dataStatus !=99 ) 
                LEFT JOIN pos_product_category p_category  ON pc_relation.categoryId = p_category.id AND (p_category.dataStatus = '1' OR p_category.dataStatus = '0' )  
                WHERE p.pStatus <> 99 
                AND ps.spStatus = 1 
                AND p_category.PcType = 0  
                AND p.barCode NOT IN ('999999', '999998') 
                 ";
            //处理判断现买现做
            if (isWeight)
            {
                // Keeps weightWay 1 products plus any product whose slaveProductType is '11', so
                // kinds other than Id 2 can still appear through the latter.
                SqlGetProductTypeList += " and (p.weightWay = 1 or p.slaveProductType='11') ";
            }
            // The GROUP BY repeats both CASE expressions exactly, so each kind forms one group.
            // The ORDER BY uses the Name alias to put the kinds in the fixed order 标品, 称重, 计数,
            // 组合商品, and a null Name falls into ELSE 5 and comes last.
            SqlGetProductTypeList += $@" group by case when p.weightWay = 0 and p.pType=0 then 1 
                when p.weightWay = 2 then 3
                when p.weightWay = 1 then 2
                when p.pType = 2 then 4  END ,
                case when p.weightWay = 0 and p.pType=0 then '标品' 
                when p.weightWay = 2 then '计数'
                when p.weightWay = 1 then '称重'
                when p.pType = 2 then '组合商品' END
                ORDER BY 
                    CASE Name
                        WHEN '标品' THEN 1
                        WHEN '称重' THEN 2
                        WHEN '计数' THEN 3
                        WHEN '组合商品' THEN 4
                        ELSE 5
                    END; ";
            return _db.SelectList<ProductTypeItem>(SqlGetProductTypeList);
        }
        #endregion
    }
}
