/*
 * Saves products for the point-of-sale client in two stages. The product or batch request is
 * posted to the remote goods service inside a signed envelope. The list of table names and ids the
 * service returns is then replayed into the local database as delete-then-insert or update
 * statements. SaveDb routes a new product to CreatAddProductSql and an existing one to SaveDbEdit;
 * each path joins its statements into one string and runs it with a single ExecuteNonQuery call,
 * binding the name and cover image as parameters. Store, tenant, user and token values are read
 * from the shared Global.UserInfo and PosInfo state at call time rather than passed in.
 */
using System.Net.Http;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Product.Data.DAL;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Product.Core.Interfaces;
using Product.Data.Helper;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Security;
using Product.Model;
using Product.Model.Product;
using Product.Model.Request;
using Product.Model.Response;
using Product.Service.Http;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Product.Service
{
    /// <summary>
    /// Gets KeySign from SignUtil to sign request envelopes, and implements IProductAdd over HTTP
    /// calls plus local SQL.
    /// </summary>
    public class ProductAddService : SignUtil, IProductAdd
    {
        private readonly HttpRequest _httpRequest;
        private readonly ILsLogger _logger;
        /// <summary>
        /// Besides unit lookups, this DAL's ExecuteNonQuery runs the whole multi-table statement
        /// batch built by the create and edit paths, whatever tables it touches.
        /// </summary>
        private readonly EntityBaseDAL<PosProductUnit> _productUnitDal;
        private readonly EntityBaseDAL<PosProductCode> _productCodeDal;
        private readonly DBHelper _db;

        public ProductAddService(EntityBaseDAL<PosProductUnit> productUnitDal, EntityBaseDAL<PosProductCode> productCodeDal, DBHelper db, HttpRequest httpRequest,
            ILsLogger logger)
        {
            _productUnitDal = productUnitDal;
            _productCodeDal = productCodeDal;
            _db = db;
            _httpRequest = httpRequest;
            _logger = logger;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null input gives null, which string interpolation writes as an empty
        /// literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// With productId &lt;= 0 no product or spec filter is added, so every row with
        /// dataStatus=1 is returned. The edit path calls this before its batch runs, so the list
        /// holds the barcodes stored before the edit.
        /// </summary>
        public List<PosProductCode> GetProductBarCodes(long productId, long specId)
        {
            string where = " dataStatus=1";

            if (productId > 0)
            {
                where += $" and productId={productId} and specId={specId};";
            }
            return _productCodeDal.GetListByWhere(where);
        }
        public bool ExistBarCode(string barCode)
        {
            // Unlike the other filters in this class, this string starts with the where keyword,
            // matching what GetCount expects here. The method reports existence only: any count
            // above zero is true.
            string where = $" where dataStatus=1 and barCode='{EscapeSql(barCode)}'";
            return _productCodeDal.GetCount(where) > 0;
        }
        /// <summary>
        /// Left-joins each product-category relation to its category so PcType is available.
        /// SaveDbEdit uses that to tell the main category from tag-style categories.
        /// </summary>
        public List<PosProductCateReletionInfo> GetProductCategoryRelations(long productId, long specId)
        {
            string sql = "select cr.id,cr.StoreId,cr.TenantId,cr.CategoryId,cr.SpecId,cr.ProductId,c.CategoryPath,c.PcType,c.BuiltIn,c.PcName from product_category_relation cr " +
                " left join pos_product_category c on cr.categoryId=c.id ";
            string whereCondition = "where cr.dataStatus=1";
            // A productId of 0 or less drops the product and spec filter, returning all active
            // relations.
            if (productId > 0)
            {
                whereCondition += $" and cr.productId={productId} and cr.specId={specId};";
            }
            sql += whereCondition;
            return _db.SelectList<PosProductCateReletionInfo>(sql);
        }
        public List<ProductInfo> GetPosProductContacts(long productId, long specId)
        {
            // c.id is aliased as slaveId, so ProductInfo.SlaveId holds the contact row's own id
            // and SpecId holds the slave spec. SaveDbEdit relies on both when it deletes or
            // updates contact rows. The inner join to pos_product drops contacts whose slave
            // product has no store relation.
            string sql = "select p.id,p.coverImageAddress as GoodsBitmapImage,p.pName as Name,c.slaveNum,r.salePrice,c.slaveSpecId as SpecId,p.WeightWay,c.id as slaveId,c.type as type,c.groupRule,pu.puName as UnitName "
                + "from pos_product_contact c left join pos_product_store_relation r on c.slaveId=r.productId  inner join pos_product p on r.productId=p.id "
                + "left join pos_product_unit pu on pu.id = p.unitId and pu.dataStatus!=99 ";
            string whereCondition = "where c.dataStatus=1";
            if (productId > 0)
            {
                whereCondition += $" and c.masterId={productId} and c.masterSpecId={specId};";
            }
            sql += whereCondition;
            return _db.SelectList<ProductInfo>(sql);
        }
        public int GetProductUnitCount()
        {
            return _productUnitDal.GetCount("");
        }

        /// <summary>
        /// The default -1 and any type of 0 or less add no type filter; only a positive type
        /// narrows the active units.
        /// </summary>
        public List<PosProductUnit> GetProductUnits(int type = -1)
        {
            string sql = "dataStatus=1";
            if (type > 0)
            {
                sql += $" and type={type}";
            }
            return _productUnitDal.GetListByWhere(sql);
        }

        /// <summary>
        /// Posts the batch request in a signed envelope and unwraps the string payload. Success and
        /// Message are copied even on failure, and a null response leaves Success false. Data is
        /// filled only when the call succeeds and returns a payload.
        /// </summary>
        public async Task<ProductResBase<ProductCommonAddBatchResp?>> BatchProduct(
            OpenProductCommonAddReq commonAddReq)
        {
            var requestbase = GetBaseRequest(commonAddReq.ToJson());
            var result = new ProductResBase<ProductCommonAddBatchResp?>();
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                Cashier.Common.Share.UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress,
                    "/open/product/saveBatchCommon"), requestbase.ToJson(), new Dictionary<string, string>()
                    { { "Authorization", Global.UserInfo.loginToken } });
            result.Success = response?.Success ?? false;
            result.Message = response?.Message;
            if (response != null && response.Success && response.Data != null)
            {
               
                // The service returns JSON as an escaped string. Stripping every backslash turns
                // \" into " so the text can be deserialized; backslashes inside values are removed
                // as well.
                var responseData = Regex.Replace(response.Data, @"\\", "");
                result.Data = JsonConvert.DeserializeObject<ProductCommonAddBatchResp>(responseData);
               
                return result;
            }

            return result;
        }
        
        /// <summary>
        /// The new modifier hides an inherited member of the same name. The loop is handed to
        /// _db.ExecuteTransaction as one action, and 0 is returned whatever the loop does.
        /// </summary>
        public new int BatchInsert(ObservableCollection<BetchAddProductModel> models,
            List<productAddBatchDataRespList> productAddBatchDataResps)
        {
            _db.ExecuteTransaction(new Action(() =>
            {
               
                foreach (var item in models)
                {
                    var req = new ProductAddAndEditModel();
                    // Each batch row carries a single barcode, so it becomes a one-item
                    // barCodeList; CreatAddProductSql later uses element 0 as the product's main
                    // barcode.
                    req.barCodeList = new() { item.BarCode };
                    req.unitId = item.UnitId;
                    req.categoryId = item.CategoryId;
                    req.coverImageAddress = item.GoodsBitmapImage;
                    req.pName = item.Name;
                    req.salePrice = item.Price.ToDecimal();
                    // Batch rows are matched to the service result by comparing the row Id, as a
                    // string, with the response id. Rows with no matching result list are skipped
                    // and nothing is written locally for them.
                    var responses = productAddBatchDataResps.FirstOrDefault(t => t.id.Equals(item.Id.ToString()))?.productAddDataRespList;
                    if (responses != null)
                    {
                        // overSellFlag is forced to 1 for every batch-added product, and each one
                        // is saved as CommonProduct, so pType and weightWay are both 0.
                        req.overSellFlag = 1;
                        SaveDb(req,responses, MivedorProductType.CommonProduct);
                    }
                }

                
            }));
            return 0;
        }
        /// <summary>
        /// Unlike the other service calls, this sends API version 132 and a Language header. The
        /// raw response is returned even when it is null or unsuccessful; ResponseData is filled
        /// only on success with a payload.
        /// </summary>
        public async Task<ProductResBase<string?>> AddOrEditProduct(ProductAddAndEditModel product, MivedorProductType productType)
        {
            var requestbase = GetBaseRequest(product.ToJson(), "132");

            var header = new Dictionary<string, string>() { { "Authorization", Global.UserInfo.loginToken }, 
                { "Language", Global.Language } };
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                Cashier.Common.Share.UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress,
                    "/open/product/saveOrUpdate"),requestbase.ToJson(),header);
            if (response != null && response.Success && response.Data != null)
            {
                // Backslashes are stripped for the same reason as in BatchProduct. The resulting
                // table and id list is what SaveDb later consumes.
                var responseData = Regex.Replace(response.Data, @"\\", "");
                response.ResponseData = JsonConvert.DeserializeObject<List<ProductResponse>>(responseData);
            }
            return response;
        }
        
        /// <summary>
        /// A non-null productInfo marks an edit, and the call goes to SaveDbEdit without checking
        /// responses. A create needs both the product and the spec entries in the response, because
        /// every other table references their ids; without either one it returns 0 and writes
        /// nothing.
        /// </summary>
        public long SaveDb(ProductAddAndEditModel product, List<ProductResponse> responses, MivedorProductType productType, ProductInfo? productInfo = null)
        {
            if (productInfo!=null)
            {
              return SaveDbEdit(product, responses, productType,productInfo);
            }
            if (responses.IsNullOrEmpty())
            {
                return 0;
            }
            var strSql = "";
            var strSqlTemplate = "";
            var strFileds = "";
            var strValues = "";
            string productId = "";
            string specId = "";
            string tableName = "";
            var productTable = responses.Where(x => x.tableName == "lc_retail_product").FirstOrDefault();
            if (productTable == null)
            {
                return 0;
            }
            var specTable = responses.Where(x => x.tableName == "lc_retail_product_spec").FirstOrDefault();
            if (specTable == null)
            {
                return 0;
            }
            try
            {
                // strSql starts empty and is appended to; of the out values only productId is used
                // afterwards. The name and cover image are sent as the @pname and
                // @coverImageAddress parameters, while every other value is inlined in the SQL
                // text.
                strSql = CreatAddProductSql(product, responses, productType, strSql, out strSqlTemplate, out strFileds, out strValues, out productId, out specId, out tableName, productTable, specTable);
                var result = _productCodeDal.ExecuteNonQuery(strSql, new
                {
                    pname = (product.pName),
                    coverImageAddress = (product.coverImageAddress)
                });

                // Returns the server-assigned product id when the batch reports any affected rows,
                // and 0 otherwise. Exceptions are logged and also end in 0, so callers cannot tell
                // a failure from a missing response.
                return result > 0 ? productId.ToLong() : 0;
            }
            catch (Exception ex)
            {
                _logger.Error("新增商品保存数据出错", ex);
            }
            return 0;
        }

        /// <summary>
        /// Builds the full create batch from the service's response list. Each table section
        /// deletes the row with the server id and then inserts it, so replaying the same response
        /// replaces rows instead of duplicating them. Sections for optional tables are added only
        /// when the response names that table. The out parameters end up holding whatever the last
        /// built section assigned.
        /// </summary>
        private static string CreatAddProductSql(ProductAddAndEditModel product, List<ProductResponse> responses, MivedorProductType productType, string strSql, out string strSqlTemplate, out string strFileds, out string strValues, out string productId, out string specId, out string tableName, ProductResponse productTable, ProductResponse specTable)
        {
            var productExtraTable = responses.Where(x => x.tableName == "lc_retail_product_extra").FirstOrDefault();
            var productCategoryTable = responses.Where(x => x.tableName == "lc_product_category_relation").FirstOrDefault();
            var productCodeTable = responses.Where(x => x.tableName == "lc_retail_product_code").FirstOrDefault();
            var productStoreRelationTable = responses.Where(x => x.tableName == "lc_retail_product_store_relation").FirstOrDefault();
            var productContactTable = responses.Where(x => x.tableName == "lc_retail_product_contact").FirstOrDefault();

            productId = productTable.dataId;
            specId = specTable.dataId;
            tableName = "pos_product";
            // The template keeps #fileds# and #values# placeholders; each section fills them with
            // its own column list and values before appending.
            strSqlTemplate = $" Delete From {tableName} Where Id={productId}" + ";";
            strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
            strFileds = "id,storeId,barCode,coverImageAddress,pName,unitId,categoryId,pType,pStatus,weightWay,saleTax,version,mnemonicCode,steelyardCode,slaveProductType,createDate,modifyDate";
            int pType = 0;
            int weightWay = 0;
            string slaveProductType = "0";
            // Maps the product kind to pType and weightWay. For example, GoodsByWeight with
            // weightWay "WEIGHING" gives pType 1 and weightWay 1, while any other weightWay text
            // gives 2. ConcatCommodity gives pType 2, and its slaveProductType becomes "11" only
            // for "WEIGHT". An unlisted type keeps 0, 0 and "0".
            switch (productType)
            {
                case MivedorProductType.CommonProduct:
                    pType = 0;
                    weightWay = 0;
                    break;
                case MivedorProductType.GoodsByWeight:
                    pType = 1;
                    if (product.weightWay == "WEIGHING")
                    {
                        weightWay = 1;
                    }
                    else
                    {
                        weightWay = 2;
                    }
                    break;
                case MivedorProductType.ConcatCommodity:
                    pType = 2;
                    weightWay = 0;
                    if (product.slaveProductTypeEnum == "WEIGHT")
                    {
                        slaveProductType = "11";
                    }
                    break;
            }
            string barCode = string.Empty;
            if (product.barCodeList.IsNotNullAndEmpty())
            {
                barCode = product.barCodeList[0];
            }
            // Both createDate and modifyDate take the local time at build time in yyyy-MM-dd
            // HH:mm:ss form. saleTax is fixed at 0 and version at '0'.
            strValues = $"{productId},{Global.UserInfo.user_info.storeId},'{EscapeSql(barCode)}'," +
                        $"@coverImageAddress,@pname,{product.unitId},{product.categoryId},{pType},{product.pStatus},{weightWay},0,'0','{EscapeSql(product.mnemonicCode)}'," +
                        $"'{EscapeSql(product.steelyardCode)}','{slaveProductType}','{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}','{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}'";

            strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);

            tableName = "pos_product_spec";
            strSqlTemplate = $" Delete From {tableName} Where Id={specId}" + ";";
            strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
            strFileds = "id,productId,tenantId,psStatus,createUser,version";
            // The spec row takes its id from the response, is linked to productId and is inserted
            // with psStatus 1.
            strValues = $"{specId},{productId},{Global.UserInfo.user_info.tenantId},1,'','0'";

            strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);

            if (productCodeTable != null)
            {

                // dataId packs several rows as comma-separated id#value pairs. For example,
                // "101#6901,102#6902" yields two barcode rows with ids 101 and 102. Any piece that
                // does not split into exactly two parts is skipped.
                string[] barCodes = productCodeTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string code in barCodes)
                {
                    string[] kv = code.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (kv != null && kv.Length == 2)
                    {
                        tableName = "pos_product_code";
                        strSqlTemplate = $" Delete From {tableName} Where Id={kv[0]}" + ";";
                        strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                        strFileds = "id,productId,specId,barCode,createUser,version";
                        strValues = $"{kv[0]},{productId},{specId},'{EscapeSql(kv[1])}','','0'";

                        strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                    }
                }
            }

            if (productExtraTable != null)
            {
                tableName = "pos_product_extra";
                // The extra row is replaced by its own server id. overSellFlag is written quoted,
                // while timePriceFlag is written bare.
                strSqlTemplate = $" Delete From {tableName} Where Id={productExtraTable.dataId}" + ";";
                strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                strFileds =
                    "id,productId,specId,tenantId,storeId,timePriceFlag,overSellFlag,createUser,version,scaleBarCode";
                strValues =
                    $"{productExtraTable.dataId},{productId},{specId},{Global.UserInfo.user_info.tenantId}," +
                    $"{Global.UserInfo.user_info.storeId},{product.timePriceFlag},'{product.overSellFlag}','','0','{EscapeSql(product.scaleBarCode)}'";
                strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);


            }

            // Each id#name pair becomes a pos_product_category row with pcType fixed at 1, the
            // pair's name as pcName, and the current store and tenant.
            var productSubTable = responses.Where(x => x.tableName == "lc_retail_product_category").FirstOrDefault();
            if (productSubTable != null)
            {
                tableName = "pos_product_category";
                string[] subTags = productSubTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tag in subTags)
                {
                    string[] kvt = tag.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (kvt != null && kvt.Length == 2)
                    {
                        strSqlTemplate = $" Delete From {tableName} Where Id={kvt[0]}" + ";";
                        strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                        strFileds = "id,storeId,tenantId,pcType,pcName,createUser,version";
                        strValues = $"{kvt[0]},{Global.UserInfo.user_info.storeId},{Global.UserInfo.user_info.tenantId},{1},'{EscapeSql(kvt[1])}','','0'";

                        strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                    }
                }
            }

            if (productCategoryTable != null)
            {
                tableName = "product_category_relation";
                // Each id#categoryId pair links the product and spec to one category. The category
                // id is inlined without quotes, so it must be numeric text.
                string[] tags = productCategoryTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tag in tags)
                {
                    string[] kvt = tag.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (kvt != null && kvt.Length == 2)
                    {

                        strSqlTemplate = $" Delete From {tableName} Where Id={kvt[0]}" + ";";
                        strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                        strFileds = "id,storeId,productId,specId,tenantId,categoryId,createUser,version";
                        strValues = $"{kvt[0]},{Global.UserInfo.user_info.storeId},{productId},{specId},{Global.UserInfo.user_info.tenantId},{kvt[1]},'','0'";

                        strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                    }
                }
            }
            if (productStoreRelationTable != null)
            {
                decimal profitRate = 0;
                if (product.salePrice > 0)
                {
                    // The margin is given as a percentage of the sale price. For example, sale 10
                    // and purchase 6 give (10-6)*100/10 = 40. With a sale price of 0 or less it
                    // stays 0, which avoids dividing by zero.
                    profitRate = (product.salePrice - product.purPrice) * 100 / product.salePrice;
                }
                string tax_code = "";
                string tax_rate = "NULL";
                string tax_goods_name = "";
                // Tax data is stored only when code, rate and goods name are all present;
                // otherwise the code and name are empty and the rate is SQL NULL.
                if (!string.IsNullOrWhiteSpace(product.taxCode) && product.taxRate.HasValue && !string.IsNullOrWhiteSpace(product.taxGoodsName))
                {
                    tax_code = product.taxCode;
                    tax_rate = product.taxRate.ToString();
                    tax_goods_name = product.taxGoodsName;
                }
                tableName = "pos_product_store_relation";
                // A missing VIP price is written as SQL NULL; a present one uses two decimals,
                // e.g. 12.5 becomes 12.50.
                string vipPrice = !product.vipPrice.HasValue ? "NULL" : product.vipPrice.Value.ToString("F2");
                strSqlTemplate = $" Delete From {tableName} Where Id={productStoreRelationTable.dataId}" + ";";
                strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                strFileds = "id,productId,specId,tenantId,storeId,profitRate,purPrice,salePrice,vipPrice,createUser,version,spStatus,showNumber,taxCode,taxRate,taxGoodsName";
                strValues = $"{productStoreRelationTable.dataId},{productId},{specId},{Global.UserInfo.user_info.tenantId}," +
                            $"{Global.UserInfo.user_info.storeId},{profitRate},{product.purPrice},{product.salePrice},{vipPrice},'','0',1,{int.MaxValue},'{EscapeSql(tax_code)}',{tax_rate},'{EscapeSql(tax_goods_name)}'";
                strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);

            }
            if (productContactTable != null)
            {

                // Each id#slaveId pair is matched to the request's productConcatList by slaveId to
                // get the slave spec, quantity and group rule. masterType is written as 2 and
                // slaveType as 0.
                string[] slaves = productContactTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string slave in slaves)
                {
                    string[] slavelst = slave.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (slavelst != null && slavelst.Length == 2)
                    {
                        tableName = "pos_product_contact";
                        strSqlTemplate = $" Delete From {tableName} Where Id={slavelst[0]}" + ";";
                        strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                        var productSlave = product.productConcatList.Where(x => x.slaveId.ToString() == slavelst[1]).FirstOrDefault();
                        strFileds = "id,tenantId,storeId,masterId,masterSpecId,masterType,slaveId,slaveSpecId,slaveType,slaveNum,createUser,version,groupRule";
                        strValues = $"{slavelst[0]},{Global.UserInfo.user_info.tenantId},{Global.UserInfo.user_info.storeId}," +
                                    $"{productId},{specId},{2},{slavelst[1]},{productSlave.slaveSpecId},{0},{productSlave.slaveNum},'','0','{EscapeSql(Convert.ToString(productSlave.groupRule))}'";
                        strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                    }
                }
            }
            // An inventory row is written only when a quantity or a purchase price is given. It is
            // keyed by store and product spec rather than by a server id, so the delete clears any
            // earlier row for that spec in this store. Both average and last purchase price start
            // at purPrice.
            if (product.invNum > 0 || product.purPrice > 0)
            {
                tableName = "pos_product_inventory";
                strSqlTemplate = $" Delete From {tableName} Where storeId={Global.UserInfo.user_info.storeId}" + $" AND productSpecId={specId};";
                strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                strFileds = "dataVersion,tenantId,storeId,productId,productSpecId,invQuantity,avgPurchasePrice,LastPurchasePrice,dataStatus";
                strValues = $"'0',{Global.UserInfo.user_info.tenantId},{Global.UserInfo.user_info.storeId},{productId},{specId},{product.invNum},{product.purPrice},{product.purPrice},'0'";
                strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
            }

            return strSql;
        }

        /// <summary>
        /// Edits use the ids from the existing productInfo, not from the response, and append each
        /// table's statements in order. Rows from the response are inserted first. Rows read from
        /// the local database before the batch runs are then deleted when the edited product no
        /// longer lists them. Everything runs as one ExecuteNonQuery call, which returns the
        /// product id when any rows change and 0 otherwise.
        /// </summary>
        private long SaveDbEdit(ProductAddAndEditModel product, List<ProductResponse> responses, MivedorProductType productType, ProductInfo productInfo)
        {
            var strSql = "";
            string productId, specId;
            var dataId = productInfo.Id;
            productId = dataId.ToString();
            dataId = productInfo.SpecId;
            specId = dataId.ToString();
            try
            {
                strSql += SavePosProductStr(productId, product, responses, productType);
                // Categories named in the response are rebuilt with delete-then-insert, the same
                // way as on create.
                var productSubTable = responses.Where(x => x.tableName == "lc_retail_product_category").FirstOrDefault();
                if (productSubTable != null)
                {
                    string tableName = "pos_product_category";
                    string[] subTags = productSubTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string tag in subTags)
                    {
                        string[] kvt = tag.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                        if (kvt != null && kvt.Length == 2)
                        {

                            string strSqlTemplate = $" Delete From {tableName} Where Id={kvt[0]}" + ";";
                            strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                            string strFileds = "id,storeId,tenantId,pcType,pcName,createUser,version";
                            string strValues = $"{kvt[0]},{Global.UserInfo.user_info.storeId},{Global.UserInfo.user_info.tenantId},{1},'{EscapeSql(kvt[1])}','','0'";

                            strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                        }
                    }
                }

                strSql += SavePosBarCodeStr(productId, specId, product, responses);

                var productCodes = product.barCodeList;
                // Stored barcodes missing from the edited barCodeList are deleted. The lookup runs
                // before the batch, so codes just inserted from the response are not in this list.
                var productCodeList = GetProductBarCodes(productInfo.Id, productInfo.SpecId);
                if (productCodeList.IsNotNullAndEmpty())
                {
                    foreach (var item in productCodeList)
                    {
                        if (!productCodes.Contains(item.BarCode))
                        {
                            strSql += $" Delete From {"pos_product_code"} Where Id={item.Id};";
                        }
                    }
                }
                strSql += SavePosProductExtraStr(productId, specId, product);
                strSql += SavePosProductStoreRelationStr(productId, specId, product);
                strSql += SaveProductCategoryRelationStr(productId, specId, product, responses);
                var cateList = GetProductCategoryRelations(productInfo.Id, productInfo.SpecId);
                // The relation whose category is of the Category type is the product's main
                // category. All other relations are treated as tags.
                var cateGoryPos = cateList.Where(x => x.PcType == (int)CategoryType.Category).FirstOrDefault();
                var cateGoryNot = cateList.Where(x => x.PcType != (int)CategoryType.Category).ToList();
                var tagList = product.tagList;
                if (cateGoryNot.IsNotNullAndEmpty())
                {
                    foreach (var item in cateGoryNot)
                    {
                        // A tag relation is deleted when its CategoryId no longer appears in the
                        // edited tagList.
                        if (tagList.Where(x => x.tagId == item.CategoryId).Count() == 0)
                        {
                            strSql += $" Delete From {"product_category_relation"} Where Id={item.Id};";
                        }
                    }
                }
                // The main category is changed in place by updating the existing relation row
                // rather than replacing it.
                strSql += $" UPDATE {"product_category_relation"} Set categoryId='{product.categoryId}' Where Id='{cateGoryPos.Id}';";
                strSql += SavePosProductContactStr(productId, specId, product, responses);

                var contactList = GetPosProductContacts(productInfo.Id, productInfo.SpecId);
                var slaveProductList = product.productConcatList;
                if (contactList.IsNotNullAndEmpty())
                {
                    foreach (var item in contactList)
                    {
                        // Only Detail-type contact rows are reconciled. Each one is matched to the
                        // edited combo list by slave spec: an unmatched row is deleted, and a
                        // matched one gets the new quantity and group rule. SlaveId holds the
                        // contact row id because of the alias in GetPosProductContacts.
                        if (item.Type==ProductContactType.Detail.ToLong())
                        {
                            var slaveProduct = slaveProductList != null ? slaveProductList.Where(x => x.slaveSpecId ==item.SpecId).FirstOrDefault():null;
                            if (slaveProduct == null)
                            {
                                strSql += $" Delete From {"pos_product_contact"} Where Id={item.SlaveId};";
                            }
                            else
                            {
                                strSql += $" UPDATE {"pos_product_contact"} Set slaveNum={slaveProduct.slaveNum},groupRule='{EscapeSql(Convert.ToString(slaveProduct.groupRule))}' Where Id={item.SlaveId};";
                            }
                        }
                    }
                }


                // Edits refresh only the average and last purchase prices; the stocked quantity is
                // left as it is.
                strSql += $" UPDATE  {"pos_product_inventory"} Set avgPurchasePrice={product.purPrice},LastPurchasePrice={product.purPrice} Where storeId={Global.UserInfo.user_info.storeId} AND productSpecId={specId};";

                var result = _productCodeDal.ExecuteNonQuery(strSql, new
                {
                    pname = (product.pName),
                    coverImageAddress = (product.coverImageAddress)
                });
                return result > 0 ? productId.ToLong() : 0;
            }
            catch (Exception ex)
            {
                _logger.Error("编辑商品保存数据出错", ex);
            }
            return 0;
        }
        /// <summary>
        /// Produces the same delete-then-insert contact statements as the create path, for each
        /// id#slaveId pair in the response. It returns an empty string when the response has no
        /// contact table.
        /// </summary>
        private string SavePosProductContactStr(string productId, string specId, ProductAddAndEditModel product, List<ProductResponse> responses)
        {
            string strSql = "";
            string strSqlTemplate = "";
            string strFileds = "";
            string strValues = "";
            string tableName = "";
            var productContactTable = responses.Where(x => x.tableName == "lc_retail_product_contact").FirstOrDefault();
            if (productContactTable != null)
            {

                string[] slaves = productContactTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string slave in slaves)
                {
                    string[] slavelst = slave.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (slavelst != null && slavelst.Length == 2)
                    {
                        tableName = "pos_product_contact";
                        strSqlTemplate = $" Delete From {tableName} Where Id={slavelst[0]}" + ";";
                        strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                        var productSlave = product.productConcatList.Where(x => x.slaveId.ToString() == slavelst[1]).FirstOrDefault();
                        strFileds = "id,tenantId,storeId,masterId,masterSpecId,masterType,slaveId,slaveSpecId,slaveType,slaveNum,createUser,version,groupRule";
                        strValues = $"{slavelst[0]},{Global.UserInfo.user_info.tenantId},{Global.UserInfo.user_info.storeId}," +
                                    $"{productId},{specId},{2},{slavelst[1]},{productSlave.slaveSpecId},{0},{productSlave.slaveNum},'','0','{EscapeSql(Convert.ToString(productSlave.groupRule))}'";
                        strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                    }
                }
            }

            return strSql;
        }
        private string SavePosProductStoreRelationStr(string productId, string specId, ProductAddAndEditModel product)
        {
            decimal profitRate = 0;
            if (product.salePrice > 0)
            {
                profitRate = (product.salePrice - product.purPrice) * 100 / product.salePrice;
            }
            // Builds one UPDATE keyed by product and spec. The tax columns are added to the SET
            // list only when code, rate and goods name are all present; otherwise the stored tax
            // values stay unchanged rather than being cleared. The margin and VIP price follow the
            // same rules as on create.
            string strSqlTemplate = $"UPDATE {"pos_product_store_relation"} SET {string.Join(", ", new List<string>{ $"profitRate={profitRate}", 
            $"purPrice={product.purPrice}",$"salePrice={product.salePrice}",$"vipPrice={(!product.vipPrice.HasValue ? "NULL" : product.vipPrice.Value.ToString("F2"))}",
            }.Concat(!string.IsNullOrWhiteSpace(product.taxCode)&&product.taxRate.HasValue&&!string.IsNullOrWhiteSpace(product.taxGoodsName)
                ? new List<string>
                {
                    $"taxCode='{EscapeSql(product.taxCode)}'",$"taxRate={product.taxRate}",
                    $"taxGoodsName='{EscapeSql(product.taxGoodsName)}'"
                }
                : Enumerable.Empty<string>()).ToList())}" +
                $" WHERE productId={productId} AND specId={specId};";
            return strSqlTemplate;
        }
        /// <summary>
        /// Uses the same type mapping and main-barcode rule as CreatAddProductSql, but updates the
        /// row in place. pStatus and createDate are left untouched, and modifyDate is set to the
        /// current local time. The name and cover image use the same bound parameters as the create
        /// batch.
        /// </summary>
        private string SavePosProductStr(string productId, ProductAddAndEditModel product, List<ProductResponse> responses, MivedorProductType productType)
        {
            string strSql = "";
            strSql = "pos_product";
            int pType = 0;
            int weightWay = 0;
            string slaveProductType = "0";
            switch (productType)
            {
                case MivedorProductType.CommonProduct:
                    pType = 0;
                    weightWay = 0;
                    break;
                case MivedorProductType.GoodsByWeight:
                    pType = 1;
                    if (product.weightWay == "WEIGHING")
                    {
                        weightWay = 1;
                    }
                    else
                    {
                        weightWay = 2;
                    }
                    break;
                case MivedorProductType.ConcatCommodity:
                    pType = 2;
                    weightWay = 0;
                    if (product.slaveProductTypeEnum == "WEIGHT")
                    {
                        slaveProductType = "11";
                    }
                    break;
            }
            string barCode = string.Empty;
            if (product.barCodeList.IsNotNullAndEmpty())
            {
                barCode = product.barCodeList[0];
            }
            strSql = "pos_product";
            string strSqlTemplate = $" UPDATE  {strSql} Set storeId='{Global.UserInfo.user_info.storeId}',unitId='{product.unitId}',barCode='{EscapeSql(barCode)}',coverImageAddress=@coverImageAddress," +
                                    $"pName=@pname,categoryId='{product.categoryId}',pType={pType},weightWay={weightWay},mnemonicCode='{EscapeSql(product.mnemonicCode)}'," +
                                    $"steelyardCode='{EscapeSql(product.steelyardCode)}',slaveProductType='{slaveProductType}',modifyDate='{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}'" +
                                    $" Where id={productId} ;";
            return strSqlTemplate;
        }

        /// <summary>
        /// Rebuilds the barcode rows listed in the response with delete-then-insert, using the
        /// product and spec ids passed in rather than any from the response. Stale codes are
        /// removed separately by SaveDbEdit.
        /// </summary>
        private string SavePosBarCodeStr(string productId, string specId, ProductAddAndEditModel product, List<ProductResponse> responses)
        {
            string strSql = "";
            var strSqlTemplate = "";
            var strFileds = "";
            var strValues = "";
            string tableName = "";
            var productCodeTable = responses.Where(x => x.tableName == "lc_retail_product_code").FirstOrDefault();
            if (productCodeTable != null)
            {

                string[] barCodes = productCodeTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string code in barCodes)
                {
                    string[] kv = code.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (kv != null && kv.Length == 2)
                    {
                        tableName = "pos_product_code";
                        strSqlTemplate = $" Delete From {tableName} Where Id={kv[0]}" + ";";
                        strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                        strFileds = "id,productId,specId,barCode,createUser,version";
                        strValues = $"{kv[0]},{productId},{specId},'{EscapeSql(kv[1])}','','0'";
                        strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                    }
                }
            }
            return strSql;
        }
        /// <summary>
        /// Rebuilds the category relations listed in the response with delete-then-insert, in the
        /// same id#categoryId form as the create path.
        /// </summary>
        private string SaveProductCategoryRelationStr(string productId, string specId, ProductAddAndEditModel product, List<ProductResponse> responses)
        {
            string strSql = "";

            var strSqlTemplate = "";
            var strFileds = "";
            var strValues = "";
            var tableName = "";
            var productCategoryTable = responses.Where(x => x.tableName == "lc_product_category_relation").FirstOrDefault();
            if (productCategoryTable != null)
            {
                tableName = "product_category_relation";
                string[] tags = productCategoryTable.dataId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tag in tags)
                {
                    string[] kvt = tag.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (kvt != null && kvt.Length == 2)
                    {

                        strSqlTemplate = $" Delete From {tableName} Where Id={kvt[0]}" + ";";
                        strSqlTemplate += " INSERT INTO " + tableName + " (#fileds#) VALUES (#values#) ;";
                        strFileds = "id,storeId,productId,specId,tenantId,categoryId,createUser,version";
                        strValues = $"{kvt[0]},{Global.UserInfo.user_info.storeId},{productId},{specId},{Global.UserInfo.user_info.tenantId},{kvt[1]},'','0'";
                        strSql += strSqlTemplate.Replace("#fileds#", strFileds).Replace("#values#", strValues);
                    }
                }
            }


            return strSql;
        }
        private string SavePosProductExtraStr(string productId, string specId, ProductAddAndEditModel product)
        {
            var strSql = "";
            var tableName = "pos_product_extra";
            // Updates the extra row by product and spec, not by its own id, so no server id is
            // needed when editing.
            var strSqlTemplate = $" UPDATE  {tableName} Set timePriceFlag='{product.timePriceFlag}',overSellFlag='{product.overSellFlag}'" +
                                        $"  ,scaleBarCode='{EscapeSql(product.scaleBarCode)}' Where productId={productId} and specId={specId};";
            strSql += strSqlTemplate;
            return strSql;
        }
        /// <summary>
        /// 自动生成条码
        /// </summary>
        public async Task<Dictionary<string, string>?> GenerateCode(ProductBarCodeRequest product)
        {
            // The request is wrapped in the signed envelope like the save calls. The dictionary is
            // returned whenever Data is non-empty, without checking Success; a null response or
            // empty payload gives null.
            string request = product.ToJson();
            var requestbase = GetBaseRequest(request);

            var header = new Dictionary<string, string>() { { "Authorization", Global.UserInfo.loginToken } };
            var response = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post,
                Cashier.Common.Share.UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress,
                    "/open/product/generateCode"), requestbase.ToJson(), header);
            if (response != null && !string.IsNullOrEmpty(response.Data))
            {
                var responseData = Regex.Replace(response.Data, @"\\", "");
                return  JsonConvert.DeserializeObject<Dictionary<string, string>>(responseData);
            }
            return null;
        }

        public async Task<ProductResBase<SearchImgResult>?> SearchImg(SearchImgRequest request)
        {
            // Only the bearer token is sent. The request JSON is posted as-is, without the signed
            // envelope, and the typed response comes back unchanged, possibly null.
            Dictionary<string, string> postHeader = new Dictionary<string, string>
                    {
                        { "Authorization", Global.UserInfo.loginToken }
                    };

            string urlApi = request.ToJson();

            var responseRSA = await _httpRequest
                .RequestAsync<ProductResBase<SearchImgResult>?>(HttpMethod.Post, Cashier.Common.Share.UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/api/commodity/imgpub/searchImg"), urlApi, postHeader);
            return responseRSA;
        }

        public async Task<AiHistoryResult> AiHistory()
        {
            var headers = new Dictionary<string, string>() { { "Authorization", Global.UserInfo.loginToken } };
            // Posts an empty body and parses the raw text itself. An empty reply gives null. A
            // reply that fails to parse is logged together with the raw text and also gives null.
            var response = await _httpRequest.CustomRequestAsync(HttpMethod.Post,
                Cashier.Common.Share.UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress,
                    "/api/commodity/painting/jobHistory"), "", headers);

            if (!String.IsNullOrEmpty(response))
            {
                try
                {
                    return response.ToObject<AiHistoryResult>();
                }
                catch (Exception ex)
                {
                    _logger.Error("解析AiHistoryResult报错：" + response, ex);
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// 绘图任务提交
        /// </summary>
        public async Task<ProductResBase<AiCreateImageResult>?> AiJobSubmit(AiCreateImageRequest request)
        {
            // The request JSON is posted directly with the token header and no signed envelope;
            // the response is returned unchanged.
            var headers = new Dictionary<string, string>() { { "Authorization", Global.UserInfo.loginToken } };
            var response = await _httpRequest.RequestAsync<ProductResBase<AiCreateImageResult>>(HttpMethod.Post,
                Cashier.Common.Share.UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress,
                    "/api/commodity/painting/jobSubmit"), request.ToJson(), headers);

            return response;
        }

        public async Task<ProductResBase<AiQueryResult>?> AiJobQuery(string taskId)
        {
            var headers = new Dictionary<string, string>() { { "Authorization", Global.UserInfo.loginToken } };
            // The task id is sent as a one-field JSON object {"taskId": ...}.
            var reqStr = new Dictionary<string, string>()
            {
                { "taskId", taskId }
            };
            var response = await _httpRequest.RequestAsync<ProductResBase<AiQueryResult>>(HttpMethod.Post,
                Cashier.Common.Share.UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress,
                    "/api/commodity/painting/jobQuery"), reqStr.ToJson(), headers);

            return response;
        }


        /// <summary>
        /// Wraps a JSON payload in the signed envelope used by the save, batch and barcode calls.
        /// Each call gets a fresh trace_no, a GUID as 32 hex digits without hyphens. data is set
        /// only for non-empty payloads, and the signature is computed last so it covers every field
        /// set before it.
        /// </summary>
        private ProductRequestBase GetBaseRequest(string datestr, string apiVer = "131")
        {
            var requestbase = new ProductRequestBase()
            {
                api_ver = apiVer,
                sign_type = "4",
                pos_no = PosInfo.PosNo,
                trace_no = Guid.NewGuid().ToString("N"),
                user_id = Global.UserInfo.userId
            };
            if (!string.IsNullOrEmpty(datestr))
            {
                requestbase.data = datestr;
            }

            requestbase.key_sign = SignKeySign(requestbase, PosInfo.PosToken);
            return requestbase;
        }
        /// <summary>
        /// With no POS token the signature is an empty string and the request goes out unsigned.
        /// The fixed fields, including terminal_no whatever it holds, are always in the map. sys_no
        /// and data are added only when non-empty, so absent values never take part in the
        /// signature.
        /// </summary>
        private string SignKeySign(ProductRequestBase requestBase, string token)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                return string.Empty;
            }
            var paraMap = new Dictionary<string, string>()
            {
                {"api_ver", requestBase.api_ver},
                {"sign_type", requestBase.sign_type},
                {"pos_no", requestBase.pos_no},
                {"terminal_no", requestBase.terminal_no},
                {"trace_no", requestBase.trace_no},
                {"user_id", requestBase.user_id}
            };
            if (!string.IsNullOrEmpty(requestBase.sys_no))
            {
                paraMap.Add("sys_no", requestBase.sys_no);
            }

            if (!string.IsNullOrEmpty(requestBase.data))
            {
                paraMap.Add("data", requestBase.data);
            }

            return KeySign(paraMap, token);
        }
    }
}
