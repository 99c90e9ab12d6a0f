/*
 * Lists stock for the store's products from the local database, updates local inventory rows,
 * reads a cached province/city/area CSV, and calls the remote goods service for suppliers, stock
 * in/out, waste, stock checks, batch lists and last supplier. The stock list is plain SQL
 * assembled from BuildQueryFields, BuildTables and BuildWhereClause, run twice: once for a page
 * and once for the total count. Each remote call builds the same header dictionary (api_ver,
 * sign_type, pos_no, a fresh trace_no, user_id and usually data), appends key_sign from the
 * inherited KeySign using PosInfo.PosToken, posts it as JSON with the login token as
 * Authorization, and usually strips backslashes from the string Data before deserializing. The
 * remote calls and local inventory methods read the logged-in user and POS identity from
 * Global.UserInfo and PosInfo.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Product.Data.DAL;
using CsvHelper;
using CsvHelper.Configuration;
using Infrastructure.DTO.Product;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Product.Core.Interfaces.Stock;
using Product.Data.Helper;
using Product.Infrastructure.Security;
using Product.Model;
using Product.Model.Product;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Service.Http;

namespace Product.Service.Stock
{
    /// <summary>
    /// Inherits KeySign from SignUtil, which every signed remote call here uses to compute
    /// key_sign.
    /// </summary>
    public class ProductStockListService : SignUtil, IProductStockList
    {
        /// <summary>
        /// 数据库对象
        /// </summary>
        private readonly DBHelper _db;

        /// <summary>
        /// 日志记录器
        /// </summary>
        private readonly ILsLogger _logger;

        /// <summary>
        /// Used by every remote call except BatchWarehouseCheck.
        /// </summary>
        private readonly HttpRequest _httpRequest;
        /// <summary>
        /// Data access for pos_product_inventory rows, used only by AddInventory.
        /// </summary>
        private readonly EntityBaseDAL<PosProductInventory> _productInventoryDal;
        /// <summary>
        /// Fetches the city/area CSV when no local copy exists yet.
        /// </summary>
        private readonly FileDownloader _fileDownloader;

        public ProductStockListService(HttpRequest httpRequest, DBHelper db, ILsLogger logger, EntityBaseDAL<PosProductInventory> productInventoryDal, FileDownloader fileDownloader)
        {
            _db = db;
            _logger = logger;
            _httpRequest = httpRequest;
            _productInventoryDal = productInventoryDal;
            _fileDownloader = fileDownloader;
        }
        /// <summary>
        /// Downloads the CSV only when the local file is missing, so later calls read the cached
        /// copy until it is deleted. It returns null only when the file still does not exist after
        /// the download attempt, and an empty list when the file has a header but no readable rows.
        /// </summary>
        public async Task<List<CityAreaModel>> GetProvincesCityArea()
        {
            // 检测本地缓存是否存在
            if (!File.Exists(Consts.CityAreaLocal))
            {
                // 检测目录是否存在
                var directory = Path.GetDirectoryName(Consts.CityAreaLocal);
                // Creates the cache folder first so the download has a place to write the file.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                await _fileDownloader.DownloadFileAsync(OemParameters.Instance.CityAreaOssUrl, Consts.CityAreaLocal);
            }
            // Checked again because the download may have failed without creating the file.
            if (!File.Exists(Consts.CityAreaLocal))
            {
                return null;
            }

            // Setting HeaderValidated and MissingFieldFound to null stops CsvHelper throwing when
            // headers don't match the model or a field is absent; such properties keep their
            // default values.
            var csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Encoding = Encoding.UTF8,
                HeaderValidated = null,
                MissingFieldFound = null,
                HasHeaderRecord = true,
            };
            using (var reader = new StreamReader(Consts.CityAreaLocal))
            {
                // The false argument means leaveOpen is off, so disposing the CsvReader also
                // closes the StreamReader.
                using (var csv = new CsvReader(reader, csvConfig, false))
                {
                    var queryRecords = new List<CityAreaModel>();
                    while (csv.Read())
                    {
                        // A bad row is logged and skipped instead of ending the whole read.
                        try
                        {
                            var record = csv.GetRecord<CityAreaModel>();
                            queryRecords.Add(record);
                        }
                        catch (Exception e)
                        {
                            // The number logged is the count of rows read so far plus one, not the
                            // file line: if rows 1 to 3 parse and row 4 fails, it logs 4; if row 5
                            // then fails too, it logs 4 again.
                            _logger.Error($"读取数据失败，当前数据行：{queryRecords.Count + 1}", e);
                        }
                    }
                    return queryRecords;
                }
            }
        }

        /// <summary>
        /// 查询商品库存列表
        /// </summary>
        /// <param name="pageSize">一页显示多少条</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="searchParam">搜索条件</param>
        /// <returns></returns>
        public (List<ProductStockExtendDto>, int) SearchProductStocksPaging(int pageSize, int pageIndex, StockMainSearchParam searchParam)
        {
            // The count query below reuses the same tables, join and where clause, so the total
            // matches the rows the pages are cut from.
            var queryFields = BuildQueryFields();
            var tables = BuildTables();

            string searchCondition = string.Empty;
            if (!string.IsNullOrEmpty(searchParam.SearchText))
            {
                // Doubles each single quote so the text stays inside the quoted SQL literal; for
                // example O'Neil becomes O''Neil.
                var searchText = searchParam.SearchText.Replace("'", "''");
                // This is a LEFT JOIN to distinct product ids whose extra barcode starts with the
                // text, so it adds at most one row per product and filters nothing by itself; the
                // filtering on search text is done in BuildWhereClause.
                searchCondition = $@" LEFT JOIN (SELECT DISTINCT productId FROM pos_product_code WHERE dataStatus = '1' 
                    AND barCode LIKE '{searchText}%') p_code ON p.id = p_code.productId ";
            }

            var limitFields = new StringBuilder();
            // A pageSize of -1 means no LIMIT, so every matching row comes back. pageIndex is
            // zero-based: pageSize 20 and pageIndex 2 give LIMIT 20 OFFSET 40.
            if (pageSize != -1)
            {
                limitFields.Append($"LIMIT {pageSize} OFFSET {pageIndex * pageSize}");
            }
            var whereClause = new StringBuilder();
            // Fixed filters: product status 1, 4 or 5, the two listed barcodes left out, and
            // category type 0. Because the category table is LEFT JOINed, rows with no matching
            // category have a NULL PcType and fail this test.
            whereClause.Append(" WHERE p.pStatus in (1,4,5) " +
                "and p.barCode NOT IN ('999999', '999998') " +
                "and  p_category.PcType=0 ");
            whereClause.Append(BuildWhereClause(searchParam));
            var orderBy = new StringBuilder();
            // SortName 1 sorts by stock quantity, 2 by purchase price, and any other value by
            // product creation date.
            switch (searchParam.SortName)
            {
                case 1:
                    orderBy.Append($"ppi.invQuantity ");
                    break;
                case 2:
                    // IsLastPrice picks the last purchase price instead of the average one, and
                    // only matters when SortName is 2.
                    if (searchParam.IsLastPrice)
                    {
                        orderBy.Append("ppi.LastPurchasePrice ");
                    }
                    else
                    {
                        orderBy.Append("ppi.avgPurchasePrice ");
                    }
                    break;
                default:
                    orderBy.Append("p.createDate ");
                    break;
            }

            // Sort true gives ascending order; false gives descending.
            if (searchParam.Sort)
            {
                orderBy.Append(" ASC");
            }
            else
            {
                orderBy.Append(" DESC");
            }
            // ORDER BY comes before LIMIT, so each page is cut from the sorted result.
            var sql = $"SELECT  {queryFields} {tables} {searchCondition} {whereClause} order by {orderBy} {limitFields}";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("构建库存查询sql:" + sql);
            }
            // The count has no ORDER BY or LIMIT, so it is the total over all pages.
            var countSql = $"SELECT  count(*) {tables} {searchCondition} {whereClause} ";
            // Two separate queries run here, so data changed between them can make the count
            // differ from the rows listed.
            var sqlLi = _db.SelectList<ProductStockExtendDto>(sql);
            var count = _db.SelectCount(countSql);
            return (sqlLi, count);
        }

        //构建条件
        private string BuildWhereClause(StockMainSearchParam searchParam)
        {
            // With no parameters, only the fixed filters in SearchProductStocksPaging apply.
            if (searchParam == null)
            {
                return "";
            }
            var sqlTx = "";


            // GoodType -1 leaves out pType 2; 0 keeps pType 0; 1 and 2 keep pType 1 with weightWay
            // 1 or 2. Any other value, including null, adds no type filter.
            if (searchParam.GoodType == "-1")
            {
                sqlTx += " AND p.pType<>2 ";
            }
            else if (searchParam.GoodType == "0")
            {
                sqlTx += " AND p.pType==0 ";
            }
            else if (searchParam.GoodType == "1")
            {
                sqlTx += " AND p.pType==1 AND p.weightWay==1";
            }
            else if (searchParam.GoodType == "2")
            {
                sqlTx += " AND p.pType==1 AND p.weightWay==2";
            }

            // The category filter is skipped for -1, an empty value or text that is not a number.
            // It matches the category itself or a category whose ParentId is that id, which is one
            // level down only.
            if (searchParam.CategoryId != "-1" && !string.IsNullOrEmpty(searchParam.CategoryId) && long.TryParse(searchParam.CategoryId, out var categoryId))
            {
                sqlTx += $@" AND (p_category.id={categoryId} OR p_category.ParentId={categoryId})";
            }

            // A product matches if the text occurs in its name, short name, pinyin code or
            // mnemonic code, equals its main barcode exactly, or occurs in any of its extra
            // barcodes in pos_product_code.
            if (!string.IsNullOrEmpty(searchParam.SearchText))
            {
                var searchText = searchParam.SearchText.Replace("'", "''");
                sqlTx += $@" AND (p.pName like '%{searchText}%' or 
                                          p.shortName like '%{searchText}%' or 
                                          p.barCode = '{searchText}' or 
                                          p.pinyinCode like '%{searchText}%' or 
                                          p.mnemonicCode like '%{searchText}%' or 
                                          EXISTS(SELECT 1
                                                FROM pos_product_code p_code WHERE p_code.productId = p.id
                                                  AND p_code.barCode LIKE '%{searchText}%' ) )";
            }

            // Each part starts with AND, so the result can be appended directly after the fixed
            // WHERE conditions.
            return sqlTx;
        }

        /// <summary>
        /// Builds the SELECT list. p_category.id is exposed as categoryId, and the stock figures
        /// come from the inventory join aliased ppi.
        /// </summary>
        private string BuildQueryFields()
        {
            // Every Append ends with a comma, so a new column can go anywhere; the last comma is
            // trimmed below.
            var fields = new StringBuilder();

            fields.Append("ps.specId,");
            fields.Append("ps.tenantId,");
            fields.Append("ps.storeId,");
            fields.Append("p.pType,");
            fields.Append("p.barCode,");
            fields.Append("p.pName,");
            fields.Append("ps.productId,");
            fields.Append("p_spec.specName,");
            fields.Append("p.unitId,");
            fields.Append("p.slaveProductType,");
            fields.Append("p_unit.puName,");
            fields.Append("p.supplierId,");
            fields.Append("p_category.id as categoryId,");
            fields.Append("p_category.pcName,");
            fields.Append("p_category.pcNo,");
            fields.Append($"p_category.categoryPath,");
            fields.Append("p.weightWay,");
            fields.Append("p.pStatus,");
            fields.Append("p_ext.timePriceFlag,");
            fields.Append("p.pointValue,");
            fields.Append("p.steelyardCode,");
            fields.Append("p_ext.productArea,");
            fields.Append("p_ext.batchFlag,");
            fields.Append("p_ext.productionDate,");
            fields.Append("p_ext.expire,");
            fields.Append("p_ext.expireDays,");
            fields.Append("p.coverImageAddress,");
            fields.Append("ps.salePrice,");
            fields.Append("ps.purPrice,");
            fields.Append("ps.taxCode,");
            fields.Append("ps.taxRate,");
            fields.Append("ps.taxGoodsName,");

            fields.Append("ppi.invQuantity,");
            fields.Append("ppi.avgPurchasePrice,");
            fields.Append("ppi.LastPurchasePrice,");

            var columns = fields.ToString();
            // Without this trim the list would end in a comma and the SQL would not parse.
            if (columns.EndsWith(","))
            {
                columns = columns.Substring(0, columns.Length - 1);
            }

            return columns;
        }

        /// <summary>
        /// Builds the FROM part. pos_product_store_relation drives the query, so the result has one
        /// row per store/spec relation joined with its product; every other table is a LEFT JOIN,
        /// so a missing unit, extra, spec or inventory row gives NULL columns and does not drop the
        /// row.
        /// </summary>
        private string BuildTables()
        {
            var tables = new StringBuilder();

            tables.Append(" FROM pos_product_store_relation ps");
            tables.Append(" INNER JOIN pos_product p ON ps.productId = p.id");
            // The status tests sit in the ON clauses, so an inactive related row is treated as
            // missing and does not remove the product row.
            tables.Append(" LEFT JOIN product_category_relation pc_relation " +
                          " ON pc_relation.specId = ps.specId AND (pc_relation.dataStatus != '99')");
            tables.Append(" LEFT JOIN pos_product_category p_category " +
                          " ON pc_relation.categoryId = p_category.id AND (p_category.dataStatus = '1' OR p_category.dataStatus = '0' )");
            tables.Append(" LEFT JOIN pos_product_unit p_unit " +
                          " ON p.unitId = p_unit.id AND  p_unit.dataStatus = '1'");
            tables.Append(" LEFT JOIN pos_product_extra p_ext " +
                          " ON p.id = p_ext.productId AND  p_ext.dataStatus = '1'");
            tables.Append(" LEFT JOIN pos_product_spec p_spec " +
                          " ON p.id = p_spec.productId AND ps.specId = p_spec.id AND  p_spec.psStatus = '1'");

            // Inventory is matched on both product and spec, so each spec shows its own quantity
            // and prices.
            tables.Append(" LEFT JOIN pos_product_inventory ppi " +
                " ON p.id = ppi.productId " +
                 " AND ps.specId = ppi.productSpecId " +
                 " AND  ppi.dataStatus in (0,1) ");
            return tables.ToString();
        }

        /// <summary>
        /// 供应商列表
        /// </summary>
        /// <returns></returns>
        public async Task<SupplierListResult> GetSupplierList(string searchValue)
        {
            // The returned object copies the remote status fields and, when data comes back, the
            // supplier list.
            var resp = new SupplierListResult();
            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_132 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
            };
            // The data entry is added only for a non-empty search value, so a blank search sends
            // no data field at all.
            if (!string.IsNullOrEmpty(searchValue))
            {
                var jsonObj = new Dictionary<string, string>()
                {
                    { "searchValue", searchValue },
                };
                // Goes in as a JSON string, so the whole body holds JSON nested inside a string
                // value.
                headers.Add("data", jsonObj.ToJson());
            }

            // KeySign gets the dictionary as it is at this point, so key_sign covers the entries
            // added before it and must stay the last entry added.
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            // The login token goes in an HTTP header, separate from the signed body.
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            // The supplier endpoints use API_VER_132, while the stock endpoints below use
            // API_VER_131.
            var apiResp = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_Supplier), json, else_header);

            resp.Code = apiResp.Code;
            resp.Success = apiResp.Success;
            resp.Message = apiResp.Message;

            // Data is a JSON string with escaped quotes.
            if (apiResp != null && !string.IsNullOrEmpty(apiResp.Data))
            {
                // Removes every backslash, turning {\"id\":1} into {"id":1} so it parses as a
                // list; backslashes inside values are removed as well.
                var data = Regex.Replace(apiResp.Data, @"\\", "");
                resp.SupplierList = JsonConvert.DeserializeObject<List<InvSupplierVo>>(data);
            }
            return resp;
        }

        /// <summary>
        /// 创建供应商
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public async Task<ProductResBase> CreateSupplier(SupplierDetailInfo info)
        {
            // Only the remote status fields are copied; any Data returned is not read.
            var resp = new ProductResBase();
            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_132 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", info.ToJson() }
            };
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            var apiResp = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_SupplierCreate), json, else_header);

            resp.Code = apiResp.Code;
            resp.Success = apiResp.Success;
            resp.Message = apiResp.Message;

            return resp;
        }

        /// <summary>
        /// 批量入库
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public async Task<BatchWarehouseInResponse> BatchWarehouseIn(BatchWarehouseInPara para)
        {
            // Stock-in result: remote status plus the parsed inbound details when Data is present.
            var response = new BatchWarehouseInResponse();

            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_131 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", para.ToJson() }
            };
            // Same signing order as the other calls: key_sign last, computed over everything added
            // before it.
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            var apiResp = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_InboundStock), json, else_header);

            response.Code = apiResp.Code;
            response.Success = apiResp.Success;
            response.Message = apiResp.Message;

            if (apiResp != null && !string.IsNullOrEmpty(apiResp.Data))
            {
                // Same backslash stripping as the supplier list before parsing InboundResponse.
                var data = Regex.Replace(apiResp.Data, @"\\", "");
                response.InboundResponse = JsonConvert.DeserializeObject<InboundResponse>(data);
            }
            return response;
        }


        /// <summary>
        /// 批量出库
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public async Task<BatchWarehouseOutResponse> BatchWarehouseOut(BatchWarehouseOutPara para)
        {
            // Mirrors BatchWarehouseIn but posts to the outbound endpoint and parses
            // OutboundResponse.
            var response = new BatchWarehouseOutResponse();

            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_131 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", para.ToJson() }
            };
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            var apiResp = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_OutboundStock), json, else_header);

            response.Code = apiResp.Code;
            response.Success = apiResp.Success;
            response.Message = apiResp.Message;

            if (apiResp != null && !string.IsNullOrEmpty(apiResp.Data))
            {
                var data = Regex.Replace(apiResp.Data, @"\\", "");
                // Left null when the service sends no Data, so callers must check Success and this
                // field.
                response.OutboundResponse = JsonConvert.DeserializeObject<OutboundResponse>(data);
            }
            return response;
        }


        /// <summary>
        /// 批量报损
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public async Task<BatchWarehouseCancelResponse> BatchWarehouseCancel(BatchWarehouseCancelPara para)
        {
            // Waste request: same header and signing pattern, parsed into InvWasteListResp.
            var response = new BatchWarehouseCancelResponse();

            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_131 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", para.ToJson() }
            };
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            var apiResp = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_InvWaste), json, else_header);

            response.Code = apiResp.Code;
            response.Success = apiResp.Success;
            response.Message = apiResp.Message;

            if (apiResp != null && !string.IsNullOrEmpty(apiResp.Data))
            {
                var data = Regex.Replace(apiResp.Data, @"\\", "");
                response.InvWasteListResp = JsonConvert.DeserializeObject<InvWasteListResp>(data);
            }
            return response;
        }

        /// <summary>
        /// 批量盘点
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public async Task<StockCheckResponse> BatchWarehouseCheck(BatchWarehouseCheckPara para)
        {
            // Header and signing setup is identical to the other stock calls.
            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_131 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", para.ToJson() }
            };
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            // Unlike the other calls, this goes through MiveDorHttpClient and maps the whole
            // response into StockCheckResponse, with no backslash stripping.
            var apiRes = await MiveDorHttpClient.SendAsync(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_InventoryCheck), json, else_header);

            return apiRes.GetObject<StockCheckResponse>();
        }


        /// <summary>
        /// 查询库存批次列表
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public async Task<QueryBatchListResponse> QueryBatchList(QueryBatchListPara para)
        {
            // Batch list query; the parsed payload goes to ResponseData.
            var response = new QueryBatchListResponse();

            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_131 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", para.ToJson() }
            };
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            var apiResp = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_InventoryBatch), json, else_header);

            response.Code = apiResp.Code;
            response.Success = apiResp.Success;
            response.Message = apiResp.Message;

            if (apiResp != null && !string.IsNullOrEmpty(apiResp.Data))
            {
                var data = Regex.Replace(apiResp.Data, @"\\", "");
                // Parsed only after backslashes are stripped, as in the other calls.
                response.ResponseData = JsonConvert.DeserializeObject<QueryBatchListResponse_Data>(data);
            }
            return response;
        }

        /// <summary>
        /// 批量互转出库记录库存
        /// </summary>
        /// <param name="spceId">规格id</param>
        /// <param name="productId">商品id</param>
        /// <param name="num">数量</param>
        /// <returns></returns>
        public int AddInventory(long spceId, long productId, decimal num)
        {
            // The row is looked up by spec id alone; productId is used only when a new row has to
            // be created.
            var productInventory = _productInventoryDal.GetByWhere($@" productSpecId ={spceId}");
            if (productInventory == null)
            {
                // A spec with no inventory row gets a new one that starts at the given quantity,
                // with zero average and last purchase prices, version 0 and status 0.
                productInventory = new PosProductInventory();
                productInventory.StoreId = Global.UserInfo.user_info.storeId;
                productInventory.ProductId = productId;
                productInventory.ProductSpecId = spceId;
                productInventory.DataVersion = 0;
                productInventory.TenantId = Global.UserInfo.user_info.tenantId;
                productInventory.AvgPurchasePrice = 0;
                productInventory.LastPurchasePrice = 0;
                productInventory.InvQuantity = num;
                productInventory.DataStatus = 0;
                _productInventoryDal.Insert(productInventory);
            }
            else
            {
                // For an existing row, num is added to the quantity, so a negative num lowers the
                // stock.
                productInventory.InvQuantity += num;
                _productInventoryDal.UpdateById(productInventory);
            }

            // Always returns 0, whether a row was inserted or updated.
            return 0;
        }

        /// <summary>
        /// 批量出库修改库存
        /// </summary>
        /// <param name="spceId">规格id</param>
        /// <param name="productId">商品id</param>
        /// <param name="num">数量</param>
        /// <param name="price">平均进货价</param>
        /// <param name="lastPrice">上次进货价</param>
        /// <returns></returns>
        public int UpdateInventory(long spceId, long productId, decimal num, string price, string lastPrice)
        {
            // REPLACE INTO replaces any existing row with the same key, so quantity and both
            // prices are set to the given values and not added to the old ones, and dataVersion
            // goes back to 0.
            string sql = "REPLACE INTO  pos_product_inventory (dataVersion,tenantId,storeId,productId,productSpecId,invQuantity,avgPurchasePrice,LastPurchasePrice,dataStatus) VALUES ";
            // The quantity goes in as is, and the two prices are normalized by ToSqlNumber so the
            // SQL text always has a dot as decimal separator.
            sql += $"('0',{Global.UserInfo.user_info.tenantId},{Global.UserInfo.user_info.storeId},{productId},{spceId},{num},{ToSqlNumber(price)},{ToSqlNumber(lastPrice)},{0});";
            // Returns whatever ExecuteNonQuery reports for the statement.
            return _db.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Parses with invariant culture and the Float style, so "12.50" stays 12.50 and "1e2"
        /// becomes 100. Text that is not a number throws FormatException, and null throws
        /// ArgumentNullException.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            return decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a new, empty InvSupplierVo instead of null when the service sends no data;
        /// status and message are not passed back to the caller.
        /// </summary>
        public async Task<InvSupplierVo> GetLastSupplier(long productId, long productSpecId)
        {

            var resp = new InvSupplierVo();
            // The data entry is built from an object dictionary so both ids stay numbers in the
            // JSON.
            var dicBase = new Dictionary<string, object>();
            dicBase.Add("productId", productId);
            dicBase.Add("productSpecId", productSpecId);

            var headers = new Dictionary<string, string>()
            {
                { "api_ver", ApiVer.API_VER_131 },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() },
                { "data", dicBase.ToJson() },
            };
            headers.Add("key_sign", KeySign(headers, PosInfo.PosToken));
            var json = JsonConvert.SerializeObject(headers);
            var else_header = new Dictionary<string, string>();
            else_header.Add("Authorization", Global.UserInfo.loginToken);
            var apiResp = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, MainApiUrl.MainApiUrl_LastSupplier), json, else_header);

            if (apiResp != null && !string.IsNullOrEmpty(apiResp.Data))
            {
                var data = Regex.Replace(apiResp.Data, @"\\", "");
                // Replaces the empty default only when Data is present, after the same backslash
                // stripping as the other calls.
                resp = JsonConvert.DeserializeObject<InvSupplierVo>(data);
            }
            return resp;
        }



    }
}
