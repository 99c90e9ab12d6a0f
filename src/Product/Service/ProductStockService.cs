/*
 * Keeps the local SQLite table pos_product_inventory in step with sales, returns, box unpacking
 * and server pushes, and wraps the goods server's inventory, supplier, expiry, replenishment,
 * stock-check, receipt, waste and stock-in endpoints. Local writes go through the injected
 * DBHelper. Batch writes use one connection and one transaction per call, and any exception rolls
 * back the whole call. Most remote calls build the same signed envelope: a string dictionary that
 * gets a key_sign from the inherited KeySign and the POS token, is serialized to JSON and is
 * posted with the login token as Authorization. The push handlers link the two halves: they fetch
 * the server's figures for the pushed specs, update or insert the local rows through
 * UpdateCoverBatchSync, and then publish UpdataInventoryInfoEvent.
 */
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Transactions;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Dapper;
using Infrastructure.Interfaces;
using Mapster;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Prism.Events;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Security;
using Product.Model;
using Product.Model.Request;
using Product.Model.Request.PackReq;
using Product.Model.Response;
using Product.Model.Response.PackReq;
using Product.Model.Stock;
using Product.Service.Http;
using ApplicationConfig = Cashier.Common.Config.ApplicationConfig;
using InfrastructureDto = Infrastructure.DTO;
using ServiceModel = Product.Model;
using DtoProduct = Infrastructure.DTO.Product;

namespace Product.Service
{
    /// <summary>
    /// Implements IProductStockService on top of SignUtil, whose KeySign signs every outgoing
    /// envelope. Almost every member reads Global.UserInfo, PosInfo or ApplicationConfig directly,
    /// mostly without null checks, so these must be populated before the service is used.
    /// </summary>
    public class ProductStockService : SignUtil, IProductStockService
    {
        /// <summary>
        /// Client for most server calls here; the statistics, inventory-list and unpack calls use
        /// the static MiveDorHttpClient instead.
        /// </summary>
        private readonly HttpRequest _httpRequest;
        /// <summary>
        /// Source of the local SQLite statements and of the connections that the batch methods open
        /// and own themselves.
        /// </summary>
        private readonly DBHelper _db;
        private readonly ILsLogger _logger;
        /// <summary>
        /// Used only to publish UpdataInventoryInfoEvent after a pushed inventory sync has been
        /// written locally.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Only stores the four injected dependencies; no connection or request is made until a
        /// method is called.
        /// </summary>
        public ProductStockService(HttpRequest httpRequest,
            ILsLogger logger,
            DBHelper db,
            IEventAggregator eventAggregator
            )
        {
            _eventAggregator = eventAggregator;
            _httpRequest = httpRequest;
            _logger = logger;
            _db = db;
        }

        /// <summary>
        /// 增加库存
        /// </summary>
        public void AddStock(DtoProduct.ProductStockDto productStock)
        {
            // storeId and SpecId are placed straight into the SQL text, while store name, product
            // id, name, quantity and both prices are bound from the anonymous object. Every call
            // inserts a new row with dataStatus 1 and does not check whether the spec already has
            // a row.
            string sql = @$"INSERT INTO pos_product_inventory (   storeId,    storeName,   productId,specId,   productName,  invQuantity,  avgPurchasePrice, lastPurchasePrice,   dataStatus) VALUES (
                        { Global.UserInfo.user_info.storeId}, 
                        @StoreName, 
                        @ProductId, 
                        {productStock.SpecId},
                        @ProductName,
                        @InvQuantity,@AvgPurchasePrice,@LastPurchasePrice,
                        1
                    );";
            _db.ExecuteNonQuery(sql, new { StoreName = Global.UserInfo.user_info.storeName, productStock.ProductId, ProductName = productStock.ProductName,
                productStock.InvQuantity, productStock.AvgPurchasePrice, productStock.LastPurchasePrice });
        }


        /// <summary>
        /// 获取商品列表
        /// </summary>
        public List<DtoProduct.ProductStockDto> GetAllStocks()
        {
            // Returns every row in the table, with no filter on store, tenant or dataStatus.
            string sql = @$"select * from pos_product_inventory ";
            return _db.SelectList<DtoProduct.ProductStockDto>(sql);
        }

        /// <summary>
        /// 增加或减少库存
        /// </summary>
        public int AddOrReduceStock(long specId, int quantity)
        {
            // Adds the signed quantity to the current value, so a negative number reduces stock: a
            // row holding 10 with quantity -3 ends at 7. Returns the number of rows changed, which
            // is 0 when no row has that specId.
            string sql = $"update pos_product_inventory set invQuantity= invQuantity + {quantity} where specId='{specId}' ";
            return _db.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// 更新库存信息
        /// </summary>
        public int UpdateStock(long specId, int quantity)
        {
            // Unlike AddOrReduceStock, this overwrites invQuantity with the given value instead of
            // adding to it; a row holding 10 with quantity 3 ends at 3.
            string sql = $"update pos_product_inventory set invQuantity={quantity} where specId='{specId}' ";
            return _db.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 单笔订单（销售/退货）商品数量同步
        /// </summary>
        /// <param name="specId">商品spercId</param>
        /// <returns>true成功 false失败</returns>
        public bool SingleSync(long specId)
        {
            return false;
        }

        /// <summary>
        /// 批量增加商品库存（门店商品）
        /// </summary>
        /// <param name="dics">商品库存（key：商品规格id，value：新加库存数量）</param>
        /// <param name="batchSize">批量大小</param>
        public int UpdateAddBatchSync(Dictionary<long, decimal> dics, int batchSize = 100)
        {
            // A Return order maps to "+" in BatchSync, so each dictionary value is added to the
            // matching spec's stock: {101: 2} turns 5 into 7.
            return this.BatchSync(dics, MiveDorSaleOrderType.Return,batchSize);
        }
        /// <summary>
        /// 批量减商品库存(非线上销售商品)
        /// </summary>
        /// <param name="dics">商品库存（key：商品规格id，value：新减库存数量）</param>
        /// <param name="batchSize">批量大小</param>
        public int UpdateReduceBatchSync(Dictionary<long, decimal> dics, int batchSize = 100)
        {
            // A Sale order maps to "-" in BatchSync, so each dictionary value is subtracted: {101:
            // 2} turns 5 into 3.
            return this.BatchSync(dics, MiveDorSaleOrderType.Sale, batchSize);
        }

        /// <summary>
        /// Applies many stock changes in chunked UPDATE statements inside a single transaction. The
        /// result is the total number of rows changed over all chunks, or 0 after a rollback. An
        /// empty dictionary skips the loop, commits an empty transaction and also returns 0.
        /// </summary>
        public int BatchSync(Dictionary<long, decimal> dics, MiveDorSaleOrderType saleOrderType, int batchSize = 100)
        {
           
            int total = dics.Count;
            int code = 0;
            //获取订单类型转为对应的对运算 CUSTOMER_SALE_RECORD  减库存 ，CUSTOMER_SALERETURN_RECEIVE_RECORD 加库存,其他类型不加减库存
            string saleType = "+";
            // The order type decides the arithmetic operator that is written into each CASE branch
            // below.
            switch (saleOrderType)
            {
                case MiveDorSaleOrderType.Sale:
                    saleType = "-";
                    break;
                case MiveDorSaleOrderType.Return:
                    saleType = "+";
                    break;
                default:
                    saleType = "=";
                    break;
            }

            // The connection is created here and disposed by the using block; it is not shared
            // with DBHelper's own statements.
            using (SqliteConnection connection = _db.CreteConnection())
            {
                connection.Open();
                // Every chunk runs in this single transaction, so the stock changes from all
                // chunks are committed together or not at all.
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        int i = 0;
                        // Each pass picks the entries whose enumeration position lies in [i, i +
                        // batchSize) by scanning the whole dictionary. The dictionary is not
                        // changed during the loop, so its order stays stable. Example: 250 entries
                        // with batchSize 100 run three passes at i = 0, 100 and 200, and the last
                        // pass holds 50 entries.
                        while (i < total)
                        {
                            // 批量拼接sql语句
                            var batchDict = dics.Where((kv, index) => index >= i && index < i + batchSize)
                                   .ToDictionary(kv => kv.Key, kv => kv.Value);


                            // Builds one statement per chunk. For {101: 2, 102: 5} as a Sale the
                            // text becomes "... CASE productSpecId WHEN 101 THEN invQuantity - 2
                            // WHEN 102 THEN invQuantity - 5 END WHERE productSpecId IN (101,102)".
                            string sql = @"UPDATE pos_product_inventory SET invQuantity = CASE productSpecId ";

                            foreach (var item in batchDict)
                            {
                                long id = item.Key;
                                decimal stockQuantity = item.Value;

                                // The id and the quantity are written into the SQL as literals,
                                // not as parameters.
                                sql += $"WHEN {id} THEN invQuantity {saleType} {stockQuantity} ";
                            }
                            // The IN list restricts the update to the specs named in the CASE.
                            // Without it, every other row would fall through the CASE and get
                            // NULL.
                            sql += "END WHERE productSpecId IN (" + string.Join(",", batchDict.Keys) + ")";

                            using (var command = new SqliteCommand(sql, connection, transaction))
                            {
                                // Rows changed are summed over the chunks; a spec id that has no
                                // local row adds nothing.
                                code += command.ExecuteNonQuery();
                                // The SQL is logged only when the debug flag is on, and only after
                                // the statement has run successfully.
                                if (ApplicationConfig.Debug.IsPrintSql)
                                {
                                    _logger.Info("加减库存sql: " + sql);
                                }
                            }

                            i += batchSize;

                        }
                        // Committed once, after the last chunk, so partial progress is never
                        // saved.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The rollback also undoes chunks that had already run. The caller gets 0,
                        // the same value as when nothing matched, and only the log records the
                        // failure.
                        transaction.Rollback();
                        _logger.Error($"批量操作库存类型: {saleType}，错误: {ex.Message}");
                        return 0;
                    }
                }
            }
            return code;
        }



        /// <summary>
        /// 全量同步库存信息，拉取pos_product_inventory,如果存在则修改，如果不存在则新增
        /// </summary>
        public int UpdateCoverBatchSync(List<InventoryInfoReq> datas)
        {
            // An empty list returns at once without opening a connection.
            if (datas.Count == 0)
            {
                return 0;
            }

            // 记录每个列表中的数据，并打印
            foreach (var data in datas)
            {
                // Each pending change is logged at debug level before any write, so the log shows
                // what was attempted even if the transaction later fails.
                _logger.Debug($"【准备更新库存】规格id={data.ProductSpecId}, 库存数量={data.InvQuantity}");
            }

            _logger.Info($"开始批量插入pos_product_inventory，共{datas.Count}条记录");

            // Uses its own connection and transaction, separate from DBHelper's single statements.
            using (SqliteConnection connection = _db.CreteConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // An upsert per item: first try to UPDATE the row matched on product,
                        // spec, store and tenant, then INSERT if nothing matched.
                        foreach (var data in datas)
                        {
                            // The three values from the server overwrite the local ones outright;
                            // nothing is added to the existing stock.
                            string updateSql = $@"UPDATE pos_product_inventory
                                SET AvgPurchasePrice = @AvgPurchasePrice,InvQuantity = @InvQuantity,LastPurchasePrice = @LastPurchasePrice
                                WHERE ProductId = @ProductId AND ProductSpecId = @ProductSpecId AND StoreId = @StoreId AND TenantId = @TenantId ";


                            // Dapper's Execute runs inside the transaction and returns the number
                            // of rows affected, which drives the insert decision below.
                            int rowsAffected = connection.Execute(updateSql, new
                            {
                                AvgPurchasePrice = data.AvgPurchasePrice,
                                InvQuantity = data.InvQuantity,
                                LastPurchasePrice = data.LastPurchasePrice,
                                ProductId = data.ProductId,
                                ProductSpecId = data.ProductSpecId,
                                StoreId = data.StoreId,
                                TenantId = data.TenantId
                            }, transaction);
                            // Zero rows means no local row exists for that product, spec, store
                            // and tenant. If the list holds the same key twice, the first entry
                            // inserts and the second one updates that new row, so the last entry
                            // wins.
                            if (rowsAffected == 0)
                            {
                                // New rows get dataVersion "0" and dataStatus 0, which differs
                                // from the dataStatus 1 that AddStock writes.
                                string insertSql = @$"
                            INSERT INTO {DtoProduct.ProductStockDto.TableName} (dataVersion,avgPurchasePrice, invQuantity, LastPurchasePrice, ProductId, ProductSpecId, StoreId, TenantId,dataStatus)
                            VALUES (@dataVersion, @avgPurchasePrice, @invQuantity, @LastPurchasePrice, @ProductId, @ProductSpecId, @StoreId, @TenantId, @dataStatus)";
                                connection.Execute(insertSql, new
                                {
                                    dataVersion = "0",
                                    avgPurchasePrice = data.AvgPurchasePrice,
                                    invQuantity = data.InvQuantity,
                                    LastPurchasePrice = data.LastPurchasePrice,
                                    ProductId = data.ProductId,
                                    ProductSpecId = data.ProductSpecId,
                                    StoreId = data.StoreId,
                                    TenantId = data.TenantId,
                                    dataStatus = 0
                                }, transaction);
                            }


                        }
                        // Committed only after every item has been updated or inserted.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any exception undoes all items in this call. It is logged and not
                        // rethrown, so callers such as the push handlers go on to publish their
                        // event anyway.
                        transaction.Rollback();
                        _logger.Error(ex, "批量更新pos_product_inventory失败");
                    }
                    finally
                    {
                        // Closes explicitly in finally; the enclosing using would dispose the
                        // connection in any case.
                        connection.Close();
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 智慧门店pos-商品-自动拆码成-更新商品库存
        /// </summary>  
        public int UpdateInvQuatity(DtoProduct.PackProductInfoDto infoDto)
        {
            // Moves stock from the box spec to the single-item spec in one statement. Example: box
            // stock 3 and item stock 2, with MasterReduceNum 1 and SlaveProductAddNum 12, become 2
            // and 14. The IN list keeps the CASE from setting other rows to NULL. If both spec ids
            // are equal, the first WHEN wins and only the addition applies.
            string sql = @$"UPDATE {DtoProduct.ProductStockDto.TableName} 
                    SET invQuantity = invQuantity + CASE                                    
                        WHEN productSpecId = @SlaveProductSpecId THEN @SlaveProductAddNum                               
                        WHEN productSpecId = @MasterSpecId THEN -@MasterReduceNum                              
                    END          
                    WHERE productSpecId IN (@SlaveProductSpecId, @MasterSpecId)";

            // Returns the number of rows changed, which is 2 when both specs have a local row.
            return _db.ExecuteNonQuery(sql, new
            {
                SlaveProductSpecId = infoDto.SlaveProductSpecId,
                SlaveProductAddNum = infoDto.SlaveProductAddNum,
                MasterSpecId = infoDto.MasterSpecId,
                MasterReduceNum = infoDto.MasterReduceNum
            });
        }

        #region 连锁-拆码品相关
        public bool IsMultiSpec(long specId)
        {
            return false;
        }


        /// <summary>
        /// 判断scanId对应的是否为条码，如果是条码是否存在多编码的情况。
        /// </summary>
        public bool IsExistBox(long specId)
        {
            return false;
        }

        public void UnPack(long masterSpecId, long slaveSpecId, int masterQuantity, int slaveQuantity)
        {
        }

        public void ComposePack(long slaveSpecId, long masterSpecId, int slaveQuantity, int masterQuantity)
        {
        }
        #endregion
        #region 库存
        /// <summary>
        /// 查询网络库存商品信息
        /// </summary>
        /// <param name="model">查询参数</param>
        public async Task<InventoryInfoResultModel> GetBatchInventory(InvBatchInfoReq model)
        {
            // Starts from an empty model, so a null response still returns an object with default
            // status fields and no list.
            InventoryInfoResultModel result = new InventoryInfoResultModel();
            // The signed envelope used throughout: api version, the request serialized as JSON in
            // "data", sign type, POS number, a new dash-free GUID as trace number, and the user
            // id. A fresh trace number is made on every call.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            // key_sign is added after the other entries, so it covers those entries but not
            // itself.
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            // The login token goes in the HTTP Authorization header, separate from the signed
            // body.
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/common/getBatchInventory"), postData, header);
            // Code, Success and Message are copied whenever a response exists, even when it
            // carries no data.
            if (response != null)
            {
                result.Code = response.Code;
                result.Success = response.Success;
                result.Message = response.Message;
            }
            if (response != null && !string.IsNullOrEmpty(response.Data))
            {
                // Data arrives as a string. Every backslash is removed so that escaped quotes
                // become plain ones and the text parses as JSON.
                string json = Regex.Replace(response.Data, @"\\", "");

                // The parsed list is the input that the push handlers pass to
                // UpdateCoverBatchSync.
                result.InventoryInfoReq = JsonConvert.DeserializeObject<List<InventoryInfoReq>>(json);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// 查询网络商品操作字典
        /// </summary>
        public async Task<ProductStockResBase<InvOperateDictResultModel>> GetOperateDict(InvOperateDictReq model)
        {
            // Same signed envelope as GetBatchInventory, carrying the operate-dictionary request.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            // This call also sends the Language header from Global.Language.
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken }, { "Language", Global.Language } };
            // The typed response is returned as RequestAsync produces it, with no status mapping.
            return await _httpRequest.RequestAsync<ProductStockResBase<InvOperateDictResultModel>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/common/operateDict"), postData, header);
        }

        /// <summary>
        /// 获取库存出入库类型
        /// </summary>
        public async Task<List<InvOperateDictResultModel>?> GetStockType(WarehouseBussnissType bType)
        {
            // Fills the dictionary request according to the warehouse business type, using values
            // sent exactly as listed. Any other type leaves the request at its defaults.
            InvOperateDictReq invOperateDictReq = new InvOperateDictReq();

            switch (bType)
            {
                case WarehouseBussnissType.APPLYRECEIPT:
                    invOperateDictReq.InvFlag = 2;
                    invOperateDictReq.BusinessMode = 2;
                    break;
                case WarehouseBussnissType.APPLY_WASTAGE:
                    invOperateDictReq.InvFlag = 1;
                    invOperateDictReq.BusinessMode = 2;
                    break;
                case WarehouseBussnissType.SALE_GOODS:
                    invOperateDictReq.BusinessType = 7;
                    break;
                case WarehouseBussnissType.SALE_RETRUN_GOODS:
                    invOperateDictReq.BusinessType = 15;
                    break;
                default:
                    break;
            }

            // Only DataList is passed on. Null is returned when GetOperateDict returns null, so
            // callers must tell that case apart from an empty list.
            var result = await GetOperateDict(invOperateDictReq);
            if (result != null)
            {
                return result.DataList;
            }
            return null;
        }

        /// <summary>
        ///  获取单个商品库存权限
        /// </summary>
        public async Task<ProductStockResBase<InvAuthorityInfoResultModel>> GetSingleProductStock(InvAuthorityInfoReq model)
        {
            // Same signed envelope, carrying the single-product authority query.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // The typed response is returned without change.
            return await _httpRequest.RequestAsync<ProductStockResBase<InvAuthorityInfoResultModel>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/authority/getSingle"), postData, header);
        }

        /// <summary>
        ///  批量保存或修改商品库存权限
        /// </summary>
        public async Task<ProductResBase<string>> SetSingleProductStock(InvAuthoritySettingReq model)
        {
            // Same signed envelope, carrying the authority settings to save.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // Posts to the setSingle endpoint and returns the raw string-data response.
            return await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/authority/setSingle"), postData, header);
        }

        /// <summary>
        /// 获取库存mq消息推送
        /// </summary>
        public async Task NotifyStockUpdateAsync(List<long> productSpecIds, long storeId, long tenantId)
        {
            // Handles a pushed list of changed specs. It fetches their current figures from the
            // server, writes them locally and then notifies subscribers. The tenantId argument is
            // not read.
            try
            {
                _logger.Info($"收到mq消息推送，准备更新库存信息");
                // Returns early when the list fails IsNotNullAndEmpty, so the server is not
                // called.
                if (!productSpecIds.IsNotNullAndEmpty())
                {
                    _logger.Warn($"mq推送没有商品规格信息");
                    return;
                }
                // The null-conditional chain makes the right side null when no user is loaded.
                // Comparing a long with null is false, so such a push takes the mismatch branch
                // instead of throwing.
                if (storeId == Global.UserInfo?.user_info?.storeId)
                {
                    InvBatchInfoReq invBatchInfoReq = new InvBatchInfoReq();
                    invBatchInfoReq.productSpecIdList = productSpecIds;
                    // ConfigureAwait(false) lets the rest of this method run on a pool thread. The
                    // local write and the Publish below may therefore run off the UI thread, so
                    // subscribers that touch the UI must choose their own thread option.
                    var result = await GetBatchInventory(invBatchInfoReq).ConfigureAwait(false);
                    if (result != null && result.InventoryInfoReq != null && result.InventoryInfoReq.Any())
                    {
                        // The local rows are written before the event is published, so subscribers
                        // that read the table see the new figures.
                        UpdateCoverBatchSync(result.InventoryInfoReq);
                        // Subscribers receive the same server list that was just written.
                        _eventAggregator.GetEvent<UpdataInventoryInfoEvent>().Publish(result.InventoryInfoReq);
                    }
                }
                else
                {
                    _logger.Warn($"【门店不匹配】mq推送门店号与当前设备不一致,当前storeId={storeId},推送门店id={Global.UserInfo?.user_info?.storeId}");
                }
                return;
            }
            catch (Exception ex)
            {
                // Any failure, in the request, the parsing or the local write, is logged and
                // swallowed, so the caller of the push never sees an exception.
                _logger.Error(ex, "iot更新库存信息失败，" + ex.Message);
            }
        }


        /// <summary>
        /// 查询供应商字段列表
        /// </summary>
        public async Task<List<InvSupplierVo>> GetSupplier()
        {
            // If the request fails, the empty list is returned as it is.
            List<InvSupplierVo> result = new List<InvSupplierVo>();
            // No search value is sent.
            var model = new InvSupplierListReq() { SearchValue = null };
            var data = new Dictionary<string, string>
            {
                { "api_ver", "140" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/supplier/list"), postData, header);

            // Unlike most list calls, this one requires Success before it parses Data.
            if (response != null && response.Success)
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result = JsonConvert.DeserializeObject<List<InvSupplierVo>>(json);
            }
            return result;
        }
        #region 临期
        /// <summary>
        /// 临期管理
        /// </summary>
        public async Task<ExpireListResultModel> GetExpireList(ExpireListReq model)
        {
            // Starts from an empty model so that a null response still returns an object.
            ExpireListResultModel result = new ExpireListResultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/expire/list"), postData, header);

            // The parsed object replaces the whole result, including any status fields it carried.
            if (response != null && !string.IsNullOrEmpty(response.Data))
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result = JsonConvert.DeserializeObject<ExpireListResultModel>(json);
            }

            // The status is copied after parsing, so the envelope's Code, Success and Message
            // override whatever the parsed data held.
            if (response != null)
            {
                result.Code = response.Code;
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }

        /// <summary>
        /// 商品生产日期设置
        /// </summary>
        public async Task<ProductResBase<string>> SelectProductProductionTime(SelectProductProductionTimeReq model)
        {
            // Same signed envelope, carrying the production-date selection.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // Returns the raw response from the selectProductProductionTime endpoint.
            return await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/expire/selectProductProductionTime"), postData, header);
        }

        /// <summary>
        /// 商品生产日期修改
        /// </summary>
        public async Task<ProductResBase<string>> UpdateProductProductionTime(UpdateProductProductionTimeReq model)
        {
            // Same signed envelope, carrying the production-date change.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // Returns the raw response from the updateProductProductionTime endpoint.
            return await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/expire/updateProductProductionTime"), postData, header);
        }


        /// <summary>
        /// 库存商品保质期到期提醒mq消息推送
        /// </summary>
        public async Task NotifyInventoryExpireAsync(List<long> productSpecIds, long storeId, long tenantId)
        {
            // Runs the same fetch, write and publish sequence as NotifyStockUpdateAsync, for
            // pushes about expiring stock.
            try
            {

                _logger.Info($"收到mq消息推送，库存商品保质期信息");
                // An empty or missing spec list is logged at info level and ignored.
                if (!productSpecIds.IsNotNullAndEmpty())
                {
                    _logger.Info($"mq推送没有商品规格信息");
                    return;
                }
                // There is no null-conditional here, so a missing user throws. The catch below
                // turns that into a log entry. A push for another store returns silently.
                if (storeId == Global.UserInfo.user_info.storeId)
                {
                    _logger.Info($"mq推送终端号或门店号与当前设备一致，同步库存");
                    InvBatchInfoReq invBatchInfoReq = new InvBatchInfoReq();
                    invBatchInfoReq.productSpecIdList = productSpecIds;
                    // Awaited without ConfigureAwait, so the continuation resumes on the captured
                    // context, if there is one.
                    var result = await GetBatchInventory(invBatchInfoReq);
                    if (result != null && result.InventoryInfoReq != null && result.InventoryInfoReq.Any())
                    {
                        // Same order as the stock push: local write first, then the event.
                        UpdateCoverBatchSync(result.InventoryInfoReq);
                        _eventAggregator.GetEvent<UpdataInventoryInfoEvent>().Publish(result.InventoryInfoReq);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, as in NotifyStockUpdateAsync.
                _logger.Error(ex, "iot更新库存信息失败，" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// 补货预警
        /// </summary>
        public async Task<InvReplenishWarningResesultModel> GetReplenishList(InvReplenishListReq model)
        {
            // Follows the same pattern as GetExpireList: parse Data into the result, then
            // overwrite the status from the envelope.
            InvReplenishWarningResesultModel result = new InvReplenishWarningResesultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // Posts to the replenish list endpoint.
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/replenish/list"), postData, header);
            if (response != null && !string.IsNullOrEmpty(response.Data))
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result = JsonConvert.DeserializeObject<InvReplenishWarningResesultModel>(json);
            }

            // Copied after parsing so that the envelope's status wins.
            if (response != null)
            {
                result.Code = response.Code;
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }

        /// <summary>
        /// 补货预警获取数量
        /// </summary>
        public async Task<ProductResBase<string>> GetWarning()
        {

            // This envelope has no "data" entry, so key_sign is computed over the remaining five
            // entries only.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // Returns the raw response from the getWarning endpoint.
            return await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/common/getWarning"), postData, header);
        }
        /// <summary>
        /// 忽略
        /// </summary>
        public async Task<ProductResBase<string>> Setignore(InvReplenishIgnoreReq model)
        {
            // Same signed envelope, carrying the ignore request.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // Returns the raw response from the replenish ignore endpoint.
            return await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/replenish/ignore"), postData, header);
        }

        #region 盘点
        /// <summary>
        /// 获取盘点登记列表
        /// </summary>
        public async Task<InvCheckListResultModel> GetInventoryCheckList(InvCheckListReq model)
        {
            // Only ListDatas is filled from Data. Code is never set here; only Success and Message
            // are copied.
            InvCheckListResultModel result = new InvCheckListResultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/check/list"), postData, header);
            // Data is parsed only when the call succeeded and Data is non-null. An empty string
            // passes this check, unlike the IsNullOrEmpty checks used elsewhere.
            if (response != null && response.Success && response.Data != null)
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result.ListDatas = JsonConvert.DeserializeObject<List<InvCheckListData>>(json);
            }

            if (response != null)
            {
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }

        /// <summary>
        /// 获取盘点登记详情
        /// </summary>
        public async Task<InvCheckDetailListResultModel> GetInventoryCheckDetail(InvDetailReq model)
        {
            // Here the parsed object replaces the whole result, and then Success and Message are
            // written over it.
            InvCheckDetailListResultModel result = new InvCheckDetailListResultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // Posts to the check detail endpoint.
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/check/detail"), postData, header);
            if (response != null && response.Success && response.Data != null)
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result = JsonConvert.DeserializeObject<InvCheckDetailListResultModel>(json);
            }

            if (response != null)
            {
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }
        #endregion
        #region 收货
        /// <summary>
        /// 收货记录列表
        /// </summary>
        public async Task<ReceiptListResultModel> GetInventoryReceiptList(ReceiptListReq model)
        {
            // Parses the list into ListDatas and copies Success and Message, as
            // GetInventoryCheckList does.
            ReceiptListResultModel result = new ReceiptListResultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            // The receipt calls also send the Language header.
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken }, { "Language", Global.Language } };
            // Posts to the receipt list endpoint.
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/receipt/list"), postData, header);
            if (response != null && response.Success && response.Data != null)
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result.ListDatas = JsonConvert.DeserializeObject<List<ReceiptListData>>(json);
            }

            if (response != null)
            {
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }

        /// <summary>
        /// 收货记录详情
        /// </summary>
        public async Task<ReceiptListDetailResultModel> GetInventoryReceiptDetail(InvDetailReq model)
        {
            // Replaces the result with the parsed detail, then writes Success and Message over it.
            ReceiptListDetailResultModel result = new ReceiptListDetailResultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken }, { "Language", Global.Language } };
            // Posts to the receipt detail endpoint.
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/receipt/detail"), postData, header);
            if (response != null && response.Success && response.Data != null)
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result = JsonConvert.DeserializeObject<ReceiptListDetailResultModel>(json);
            }

            if (response != null)
            {
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }
        #endregion
        #region 报损
        /// <summary>
        /// 获取商品报损列表
        /// </summary>
        public async Task<InvWasteListResultModel> GetInventoryWasteList(InvWasteListReq model)
        {
            // Follows the check-list pattern: the list goes into ListDatas, and Success and
            // Message come from the envelope.
            InvWasteListResultModel result = new InvWasteListResultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken }, { "Language", Global.Language } };
            // Posts to the waste list endpoint.
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/waste/list"), postData, header);
            if (response != null && response.Success && response.Data != null)
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result.ListDatas = JsonConvert.DeserializeObject<List<InvWasteListData>>(json);
            }

            if (response != null)
            {
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }

        /// <summary>
        /// 获取商品报损详情
        /// </summary>
        public async Task<InvWasteListDetailResultModel> GeInventoryWasteDetail(InvDetailReq model)
        {
            // Follows the detail pattern: the parsed object replaces the result, and then the
            // status is written over it.
            InvWasteListDetailResultModel result = new InvWasteListDetailResultModel();
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken }, { "Language", Global.Language } };
            // Posts to the waste detail endpoint.
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/waste/detail"), postData, header);
            if (response != null && response.Success && response.Data != null)
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                result = JsonConvert.DeserializeObject<InvWasteListDetailResultModel>(json);
            }

            if (response != null)
            {
                result.Success = response.Success;
                result.Message = response.Message;
            }

            return result;
        }
        #endregion

        #region 新增库存盘点统计相关接口

        /// <summary>
        /// 库存盘点统计
        /// </summary>
        public async Task<ProductInventoryStatisticsResponse> GetInventorystatistics()
        {
            // The payload is the literal "{}", so the signature still covers a data entry even
            // though no request model is sent.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", "{}" },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
         };

            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);

            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken }, { "Language", Global.Language } };

            // This call goes through MiveDorHttpClient and GetObject, not the injected
            // HttpRequest, so its error handling follows that client.
            var result = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/check/statistics"), postData, header);

            // The result is whatever GetObject produces from the client's response for this type.
            var meter = result.GetObject<ProductInventoryStatisticsResponse>();

            return meter;
        }

        /// <summary>
        /// 现查 库存监控的正负0库存统计
        /// </summary>
        public async Task<ProductInventoryListResp> QueryInventoryList(ConditionType type, int pageIndex, int pageSize = 1000)
        {
            // The condition enum is sent as its integer value, together with the page number and
            // page size; the page size defaults to 1000.
            var data = new ProductInventoryListReq();
            data.Type = (int)type;
            data.PageNum = pageIndex;
            data.PageSize = pageSize;
            // The dictionary named header here is the signed envelope that becomes the request
            // body.
            var header = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", data.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };

            header.Add("key_sign", KeySign(header, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(header);

            // reponse holds the HTTP headers: the login token and the language.
            var reponse = new Dictionary<string, string>();
            reponse.Add("Authorization", Global.UserInfo.loginToken);
            reponse.Add("Language", Global.Language);
            var result = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/inventory/list"), postData, reponse);

            // The result is whatever GetObject produces for the list response type.
            var meter = result.GetObject<ProductInventoryListResp>();

            return meter;
        }

        /// <summary>
        /// 单商品入库
        /// </summary>
        public async Task<BatchWarehouseInResult> BatchWarehouseIn(BatchWarehouseInRequest request)
        {
            // Posted as a batch stock-in with one line per product, each with the request's
            // quantity, produced date and purchase price.
            var para = new BatchWarehouseInPara
            {
                businessType = request.SelectedItem.ToInt(),
                remark = request.ortherReson,
                supplierId = request.Supplier.Id.ToLong(),
                inboundList = request.Products.Select(o => new InboundVo
                {
                    inboundQuantity = request.StoreInNum,
                    producedDate = request.ProduceDate,
                    productId = o.ProductId,
                    productSpecId = o.SpecId,
                    purchasePrice = request.purPrice.ToString()
                }).ToList()
            };
            // Same signed envelope, carrying the stock-in parameters built above.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data", para.ToJson() },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString() }
            };
            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);
            var header = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };
            // The path comes from the MainApiUrl constant, not from an inline string.
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, global::Product.Service.Stock.MainApiUrl.MainApiUrl_InboundStock), postData, header);

            // A success is reported as code "00"; otherwise the server's code and message are passed on.
            var result = new BatchWarehouseInResult();
            // A null response leaves both Code and Msg null.
            result.Code = response is { Success: true } ? "00" : response?.Code;
            result.Msg = response?.Message;
            // The stock-in record is parsed only on success with non-empty Data; otherwise Data
            // stays null.
            if (response is { Success: true } && !string.IsNullOrEmpty(response.Data))
            {
                string json = Regex.Replace(response.Data, @"\\", "");
                // The parsed record is wrapped in BatchWarehouseInData as InvStockin.
                result.Data = new BatchWarehouseInData { InvStockin = JsonConvert.DeserializeObject<InvStockin>(json) };
            }

            return result;
        }
        #endregion

        #region 拆箱售卖逻辑
        /// <summary>
        /// 拆箱并售卖
        /// </summary>
        private async Task<SellingGoodsModel> UnboxingAndSellingGoods(OpenProductUnPackToSaleReq model)
        {
            // Same signed envelope, carrying the unpack-to-sale request. Its only caller in this
            // class is AutoUnpackToSale.
            var data = new Dictionary<string, string>
            {
                { "api_ver", "131" },
                { "data",model.ToJson() },
                { "sign_type", "4" },
                { "pos_no",PosInfo.PosNo },
                { "trace_no", Guid.NewGuid().ToString("N") },
                { "user_id", Global.UserInfo.userId.ToString()}
            };

            data.Add("key_sign", KeySign(data, PosInfo.PosToken));
            var postData = JsonConvert.SerializeObject(data);

            // reponse holds the HTTP headers, not a response.
            var reponse = new Dictionary<string, string>();
            reponse.Add("Authorization", Global.UserInfo.loginToken);
            reponse.Add("Language", Global.Language);

            // Asks the server to unpack a box so that the needed number of single items can be
            // sold.
            var result = await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/contact/unpackToSale"), postData, reponse);

            var meter = result.GetObject<SellingGoodsModel>();

            return meter;
        }
        /// <summary>
        /// 自动拆箱并售卖
        /// </summary>
        public async Task<InfrastructureDto.Product.PackProductInfoDto> AutoUnpackToSale(string needNum, string slaveProductId, string slaveProductSpecId)
        {
            // This object is always returned. On failure only ServiceMsg is set, and the spec and
            // quantity fields keep their defaults.
            InfrastructureDto.Product.PackProductInfoDto info = new InfrastructureDto.Product.PackProductInfoDto();

            try
            {
                var req = new OpenProductUnPackToSaleReq();
                req.NeedNum = needNum;
                req.SlaveProductId = slaveProductId;
                req.SlaveProductSpecId = slaveProductSpecId;

                var res = await this.UnboxingAndSellingGoods(req);
                // The local update runs only when the server returned ActualData. Without it
                // nothing is written locally.
                if (res != null && res.ActualData != null)
                {
                    // The server's figures are copied into the DTO that UpdateInvQuatity reads:
                    // the box spec loses MasterReduceNum and the single-item spec gains
                    // SlaveProductAddNum.
                    info.MasterId = res.ActualData.MasterId;
                    info.MasterSpecId = res.ActualData.MasterSpecId;
                    info.MasterReduceNum = res.ActualData.MasterReduceNum;
                    info.SlaveProductId = res.ActualData.SlaveProductId;
                    info.SlaveProductSpecId = res.ActualData.SlaveProductSpecId;
                    info.SlaveProductAddNum = res.ActualData.SlaveProductAddNum;
                    //更新DB
                    var resCode = UpdateInvQuatity(info);
                    if (resCode <= 0)
                    {
                        _logger.Info($"自动拆箱（销售商品）成功后更新db库存数量成功行数{resCode}");
                    }
                    // Logs the box reduction and the single-item increase that were just applied
                    // locally.
                    _logger.Info($"自动拆箱（销售商品）成功后更新数据库数量成功,箱品拆箱后数量[{info.MasterReduceNum}],单品拆箱后数量[{info.SlaveProductAddNum}]");
                }
                else
                {
                    // Uses the server's message when it has one, and a fixed failure text
                    // otherwise.
                    info.ServiceMsg = string.IsNullOrEmpty(res?.Message) ? "自动拆箱失败" : res?.Message;
                }
            }
            catch (Exception ex)
            {
                // This catches failures both in the server call and in the local update. If the
                // server call succeeded and the local update then threw, info already holds the
                // server's figures together with this failure message.
                info.ServiceMsg = "自动拆箱失败";
                _logger.Error("自动拆箱（销售商品）失败：" + ex.Message);
            }

            return info;
        }

        #endregion
    }


}
