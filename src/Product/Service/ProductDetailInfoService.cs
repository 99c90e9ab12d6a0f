/*
 * Wraps the product endpoints of the goods server and the product tables in the local SQLite store
 * for the point-of-sale client. Each remote call follows the same pattern: it builds a dictionary
 * of string fields, signs it with the POS token, serializes it to JSON, and posts it with the
 * login token as the Authorization header. Calls that change products (delete, status change,
 * price change) write the same change to the local tables only after the server reports success.
 * The query methods read the local store through the shared DBHelper, optionally log the SQL, and
 * log the elapsed time.
 */
using System.Net.Http;
using Dapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Service.Http;
using Product.Core.Interfaces;
using Product.Core.Models;
using Product.Core.Models.Request;
using Product.Infrastructure.Security;
using Cashier.Common.Global;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Cashier.Common.Share;
using Cashier.Common.Config;
using Infrastructure.DTO.Product;
using Product.Core.Enums;
using CsvHelper;
using Mapster;
using Infrastructure.Interfaces;
using Product.Model.Product;
using Product.Data.Helper;
using Prism.Events;
using Shared.Util;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Product.Service
{
    /// <summary>
    /// Gets KeySign from SignUtil; every request method calls it on its field dictionary before
    /// serializing.
    /// </summary>
    public class ProductDetailInfoService : SignUtil, IProductDetailInfoService
    {
        /// <summary>
        /// Sends every remote request; the generic result type tells it how to parse the response
        /// body.
        /// </summary>
        private readonly HttpRequest _httpRequest;
        /// <summary>
        /// Local database helper used for all reads and for the status and price updates that
        /// follow successful remote calls.
        /// </summary>
        private readonly DBHelper _db;
        private readonly ILsLogger _logger;
        public ProductDetailInfoService(HttpRequest httpRequest, DBHelper db, ILsLogger logger)
        {
            _httpRequest = httpRequest;
             _db = db;
            _logger = logger;
        }

        /// <summary>
        /// 查询门店员工信息
        /// </summary>
        /// <returns></returns>
        public async Task<List<string>> UserListAsync()
        {
            var reqData = new Dictionary<string, string>
            {
                {"api_ver","131" },
                {"sign_type","4"},
                {"pos_no",PosInfo.PosNo},
                {"trace_no",Guid.NewGuid().ToString("N")},
                {"user_id",Global.UserInfo.userId.ToString()},
            };
            // The key_sign field is added only after the other fields are in place, so the
            // signature covers them but not itself.
            reqData.Add("key_sign", KeySign(reqData, PosInfo.PosToken));
            var data = JsonConvert.SerializeObject(reqData);
            Dictionary<string, string> headers = new()
            {
                {"Authorization",Global.UserInfo.loginToken },
            };
            var res = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/userList"), data, headers);
            if (res != null && !string.IsNullOrEmpty(res.Data))
            {
                // Removes every backslash before parsing, so an escaped payload such as [\"a\"]
                // becomes ["a"]. A null or empty Data value skips parsing and returns null instead
                // of an empty list.
                return JsonConvert.DeserializeObject<List<string>>(Regex.Replace(res.Data, @"\\", ""));
            }
            return null;
        }

        /// <summary>
        /// 查询指定门店商品变化
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>

        public async Task<ProductPriceChangeModel> PriceChangeListAsync(OpenPriceChangeReq model)
        {
            // Same signed envelope as UserListAsync, with the request model serialized into the
            // data field, so the signature also covers the model's JSON.
            var reqData = new Dictionary<string, string>
            {
                {"api_ver","131" },
                {"data",model.ToJson() },
                {"sign_type","4"},
                {"pos_no",PosInfo.PosNo},
                {"trace_no",Guid.NewGuid().ToString("N")},
                {"user_id",Global.UserInfo.userId.ToString()},
            };
            reqData.Add("key_sign", KeySign(reqData, PosInfo.PosToken));
            var data = JsonConvert.SerializeObject(reqData);
            // This is the only call here that also sends the Language header.
            Dictionary<string, string> headers = new()
            {
                {"Authorization",Global.UserInfo.loginToken },
                {"Language",Global.Language }
            };
            var res = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/priceChangeList"), data, headers);
            if (res != null && !string.IsNullOrEmpty(res.Data))
            {
                // Strips backslashes in the same way as UserListAsync; a missing response or empty
                // Data returns null.
                return JsonConvert.DeserializeObject<ProductPriceChangeModel>(Regex.Replace(res.Data, @"\\", ""));
            }
            return null;
        }
        /// <summary>
        ///  批量删除商品
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ProductResBase<ProductDeleteResultModel>> DeleteProductsAsync(OpenProductIdsReq model)
        {
            // Line breaks are removed and the string is trimmed before it is placed in the data
            // field, so the signed value and the sent value are the same compact string.
            string draff = model.ToJson().Replace("\r\n", "");
            ProductResBase<ProductDeleteResultModel> res = new ProductResBase<ProductDeleteResultModel>();
            var reqData = new Dictionary<string, string>
            {
                {"api_ver","131"},
                {"data",draff.Trim() },
                {"sign_type","4"},
                {"pos_no",PosInfo.PosNo},
                {"trace_no",Guid.NewGuid().ToString("N")},
                {"user_id",Global.UserInfo.userId.ToString()},
            };
            reqData.Add("key_sign", KeySign(reqData, PosInfo.PosToken));
            var data = JsonConvert.SerializeObject(reqData);
            Dictionary<string, string> headers = new()
            {
                {"Authorization",Global.UserInfo.loginToken }
            };
            var deleteResponse = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/delete"), data, headers);
            // On success, local products are marked as deleted and the returned Data stays null.
            // Only the success flag and message are copied from the server.
            if (deleteResponse != null && deleteResponse.Success)
            {
                //更新本地库商品状态
                UpdateProductBatchStatus(model.productIds, ProductStatusType.商品删除);
                res.Success = deleteResponse.Success;
                res.Message = deleteResponse.Message;
            }
            else
            {
                // On failure, any Data string is parsed as the per-product delete result. A null
                // response yields Success false with a null Message.
                if (deleteResponse != null && deleteResponse.Data != null)
                {
                    var jsonStr = deleteResponse.Data;
                    var result = JsonConvert.DeserializeObject<ProductDeleteResultModel>(jsonStr);
                    res.Data = result;
                }
                res.Success = deleteResponse != null && deleteResponse.Success;
                res.Message = deleteResponse?.Message;
            }
            return res;
        }

        /// <summary>
        ///  批量下架商品
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ProductResBase> UndercarriageProductAsync(OpenBatchUpdateStatusReq model)
        {
            var reqData = new Dictionary<string, string>
            {
                {"api_ver","131"},
                {"data",model.ToJson() },
                {"sign_type","4"},
                {"pos_no",PosInfo.PosNo},
                {"trace_no",Guid.NewGuid().ToString("N")},
                {"user_id",Global.UserInfo.userId.ToString()},
            };
            reqData.Add("key_sign", KeySign(reqData, PosInfo.PosToken));
            var data = JsonConvert.SerializeObject(reqData);
            Dictionary<string, string> headers = new()
            {
                {"Authorization",Global.UserInfo.loginToken}
            };
            // The response is returned as is, so it can be null. The local status change runs only
            // when the server reports success.
            var res = await _httpRequest.RequestAsync<ProductResBase>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/batchUpdateStatus"), data, headers);
            if (res != null && res.Success)
            {
                //更新本地库商品状态
                UpdateProductBatchStatus(model.productIds, model.pStatus);
            }
            return res;
        }




        /// <summary>
        ///    修改商品价格
        /// </summary>
        /// <param name="updateProductPriceReq"></param>
        /// <returns></returns>
        public async Task<bool> UpdateProductInfoPrice(UpdateProductPriceReq updateProductPriceReq)
        {
            var reqData = new Dictionary<string, string>
            {
                {"api_ver","131" },
                {"data",updateProductPriceReq.ToJson() },
                {"sign_type","4"},
                {"pos_no",PosInfo.PosNo},
                {"trace_no",Guid.NewGuid().ToString("N")},
                {"user_id",Global.UserInfo.userId.ToString()},
            };
            reqData.Add("key_sign", KeySign(reqData, PosInfo.PosToken));
            var data = JsonConvert.SerializeObject(reqData);
            Dictionary<string, string> headers = new()
            {
                {"Authorization",Global.UserInfo.loginToken }
            };
            // Uses the updatePrice endpoint. The local price row is rewritten only after a
            // successful response.
            var res = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/updatePrice"), data, headers);
            //更新本地库商品价格
            if (res != null && res.Success)
            {
                UpateProductPrice(updateProductPriceReq);
            }
            // Returns false both for a null response and for a reply that reports failure.
            return res != null && res.Success;
        }

        /// <summary>
        /// Builds the request model from separate values and delegates to the model-based overload,
        /// which does the remote call and the local update.
        /// </summary>
        public Task<bool> UpdateProductInfoPrice(long productId, decimal SalePrice, decimal PurPrice, decimal? VipPrice)
        {
            var updateProductPriceReq = new UpdateProductPriceReq();
            updateProductPriceReq.ProductId = productId;
            updateProductPriceReq.SalePrice = SalePrice;
            updateProductPriceReq.PurPrice = PurPrice;
            updateProductPriceReq.VipPrice = VipPrice;
            return UpdateProductInfoPrice(updateProductPriceReq);
        }

        /// <summary>
        /// Sends api_ver 130, while the other calls here send 131. The raw response is returned and
        /// nothing is written to the local store.
        /// </summary>
        public async Task<ProductResBase<string>> QueryStockQuantity(OpenQueryQuantityReq model)
        {
            var reqData = new Dictionary<string, string>
            {
                {"api_ver","130"},
                {"data",model.ToJson() },
                {"sign_type","4"},
                {"pos_no",PosInfo.PosNo},
                {"trace_no",Guid.NewGuid().ToString("N")},
                {"user_id",Global.UserInfo.userId.ToString()},
            };
            reqData.Add("key_sign", KeySign(reqData, PosInfo.PosToken));
            var data = JsonConvert.SerializeObject(reqData);
            Dictionary<string, string> headers = new()
            {
                {"Authorization",Global.UserInfo.loginToken }
            };
            var res = await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/inventory/queryQuantity"), data, headers);
            return res;
        }

        /// <summary>
        /// Reads one product together with its store price row, category, extra attributes, brand,
        /// unit and inventory figures. The product id and spec id select the row.
        /// </summary>
        public ProductDetailInfo GetProductDetailInfo( string ProductId ,string specId)
        {
            if (string.IsNullOrEmpty(ProductId))
            {
                return null;
            }

          
            var watch = Stopwatch.StartNew(); // 计时器
             // Because the filter pc.PcType=0 is in the WHERE clause and not in the join, a row
             // comes back only when a category of type 0 is linked to the spec. Values are passed
             // as Dapper-style parameters.
             var sql = $"select pe.scaleBarCode,p.pStatus,p.slaveProductType, p.id,p.pName,p.coverImageAddress,p.pType,p.weightWay,p.steelyardCode,p.supplierId,pc.PcName,pc.id as PcId,psr.salePrice,pe.timePriceFlag,psr.spStatus,\r\n                psr.purPrice,psr.vipPrice,psr.profitRate,pb.pbName,pu.puName,pe.goodsSpec,p.barCode,pe.pNumber,pe.batchFlag,pe.BarcodeLabel,pe.expireDays,\r\n                pe.expire,pe.productArea,pe.goodsWeight,p.mnemonicCode,psr.storeId,psr.specId,pu.Id as puId,pe.overSellFlag,ppi.avgPurchasePrice,ppi.LastPurchasePrice,ppi.invQuantity \r\n                from pos_product p \r\n                join pos_product_store_relation psr on psr.productId = p.id\r\n                left join product_category_relation pcr on pcr.specId = psr.specId and pcr.dataStatus!=99\r\n                left join pos_product_category pc on pcr.categoryId = pc.id and pc.dataStatus!=99\r\n                left join pos_product_extra pe on p.id = pe.productId \r\n                left join pos_product_brand pb on p.brandId = pb.id \r\n                left join pos_product_unit pu on pu.id = p.unitId and pu.dataStatus!=99\r\n                left join pos_product_inventory ppi on psr.specId = ppi.productSpecId \r\n                where p.id =@ProductId and psr.specId=@specId and pc.PcType=0";


            if (ApplicationConfig.Debug.IsPrintSql)
            {

                _logger.Info("商品详情查询sql:" + sql);
            }
             
            var data = _db.SelectOne<ProductDetailInfo>(sql, new { ProductId, specId });
            // When no row matches, the method returns before the elapsed time is logged.
            if (data == null)
            {
                return null;
            }

            //条码查询商品带出的价格和id 详情接口里的价格和id没有
            if (Global.InventoryCache !=null && Global.InventoryCache.SalePriceMode==1)
            {
                data.PurPrice = data.LastPurchasePrice;
            }
            else
            {
                data.PurPrice = data.AvgPurchasePrice;
            }
           
            watch.Stop(); // 记录执行时间
            _logger.Info($"商品id查询sql耗时：{watch.ElapsedMilliseconds}ms");
            return data;
        }

        /// <summary>
        /// Lists the component products of a combination product for one master spec, each with its
        /// store sale price and unit. slaveNum gives the quantity of that component.
        /// </summary>
        public List<ProductInfoDto> GetChildProductInfo(string partentProductId, string specId)
        {
            if (string.IsNullOrEmpty(partentProductId))
            {
                return null;
            }

            var watch = Stopwatch.StartNew(); // 计时器
            // The store id and tenant id of the logged-in user are interpolated into the text,
            // while the master id and spec id are bound as parameters. Contact rows with
            // dataStatus 99 are excluded in both subqueries.
            var sql = @$"SELECT psr.productId, psr.salePrice, p.id, p.pName, p.coverImageAddress, p.barCode, p.pType, p.weightWay,p.steelyardCode, p.mnemonicCode, p.supplierId, p.storeId, pu.puName,ppc.slaveId,ppc.slaveNum  
                    FROM (SELECT id, productId, salePrice FROM pos_product_store_relation WHERE productId IN (SELECT slaveId
                           FROM pos_product_contact
                           WHERE masterId = @partentProductId and masterSpecId=@specId and storeId={Global.UserInfo.user_info.storeId} and tenantId={Global.UserInfo.user_info.tenantId} and dataStatus!=99)
                        ) psr 
                    JOIN pos_product p ON psr.productId = p.id 
                    LEFT JOIN pos_product_unit pu ON p.unitId = pu.id
                    LEFT JOIN (SELECT slaveId,slaveNum  FROM pos_product_contact WHERE masterId = @partentProductId and masterSpecId=@specId and storeId={Global.UserInfo.user_info.storeId} and tenantId={Global.UserInfo.user_info.tenantId} and dataStatus!=99 GROUP BY slaveId,slaveNum ) ppc ON psr.productId = ppc.slaveId";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("组合商品-成分商品查询sql:" + sql);
            }
            var report = _db.SelectList<ProductInfoDto>(sql, new { partentProductId, specId });
            watch.Stop(); // 记录执行时间
            _logger.Info($"组合商品-成分商品查询sql耗时：{watch.ElapsedMilliseconds}ms");

            return report;
        }

        /// <summary>
        /// 根据商品规格ID获取获取组合商品关系
        /// </summary>
        /// <param name="parentSpecIds"></param>
        /// <returns></returns>
        public List<PosProductContactDto> GetContactedProductsBySpecIds(IEnumerable<long> parentSpecIds)
        {
            if (parentSpecIds == null || !parentSpecIds.Any())
            {
                return null;
            }
            var sw = Stopwatch.StartNew(); // 计时器
            // The ids are written directly into an IN list. Rows with dataStatus 99 are skipped.
            var sql = $"select * from pos_product_contact WHERE masterSpecId in ( {parentSpecIds.ToCommaSeparatedString()}) and dataStatus <>99 ";
            if (ApplicationConfig.Debug.IsPrintSql)
            {
                _logger.Info("组合商品-成分商品查询sql:" + sql);
            }
            var report = _db.SelectList<PosProductContact>(sql);
            sw.Stop(); // 记录执行时间
            _logger.Info($"组合商品-成分商品查询sql耗时：{sw.ElapsedMilliseconds}ms");
            // Rows are read as the entity type and mapped with Mapster to the DTO list.
            return report.Adapt<List<PosProductContactDto>>();
        }

        /// <summary>
        /// 通过商品id获取标签
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public List<string> GetTagsById(string productId, string specId)
        {
            if (string.IsNullOrEmpty(productId))
            {
                return null;
            }

            var watch = Stopwatch.StartNew(); // 计时器
            // The condition on ppc.dataStatus in the WHERE clause drops relation rows with no
            // matching type 1 category, so the left join acts as an inner join.
            string sql = "SELECT ppc.pcName FROM product_category_relation ppca LEFT JOIN pos_product_category ppc ON ppc.id=ppca.categoryId AND ppc.pcType=1 WHERE ppca.productId = @productId and ppca.specId=@specId AND ppc.dataStatus in (0,1) and ppca.dataStatus!=99";
            if (ApplicationConfig.Debug.IsPrintSql)
            {

                _logger.Info("获取标签sql:" + sql);
            }

            var data = _db.SelectList<string>(sql, new { productId, specId });

            watch.Stop(); // 记录执行时间
            _logger.Info($"获取标签sql耗时：{watch.ElapsedMilliseconds}ms");
            return data;
        }

        /// <summary>
        /// Returns the bar codes of a spec whose dataStatus is 1. The id is interpolated into the
        /// SQL.
        /// </summary>
        public List<string> SelectBarCode(long spedId)
        {
            string sql = $"SELECT ppc.barCode FROM pos_product_code ppc WHERE specId = {spedId} AND dataStatus=1;";
            return _db.SelectList<string>(sql);
        }

        /// <summary>
        /// 更新本地商品状态
        /// </summary>
        /// <param name="productIds"></param>
        /// <param name="statusValue"></param>
        public void UpdateProductBatchStatus(List<long> productIds, ProductStatusType statusValue)
        {
            var sql = string.Empty;
            try
            {
                var productIdsStr = string.Empty;
                foreach (var item in productIds)
                {
                    productIdsStr += item.ToString() + ",";
                }
                sql = $"update pos_product set pStatus={(int)statusValue} where id in ({productIdsStr.TrimEnd(',')})";
                switch (statusValue)
                {
                    // These two statuses update spStatus on the store relation rows instead of
                    // pStatus on the product.
                    case ProductStatusType.正常:
                    case ProductStatusType.没有改变:
                        sql = $"update pos_product_store_relation set spStatus={(int)statusValue} where productId in ({productIdsStr.TrimEnd(',')})";
                        break;
                    // For a delete, the bar code rows of the products are marked with dataStatus
                    // 99 first, then pStatus is set on the products.
                    case ProductStatusType.商品删除:
                        sql = $"update pos_product set pStatus={(int)statusValue} where id in ({productIdsStr.TrimEnd(',')})";
                        var skuSql = "update pos_product_code set dataStatus =99 where productId in (" + productIdsStr.TrimEnd(',') + ")";
                        _db.ExecuteNonQuery(skuSql);
                        break;
                    // These statuses keep the default pos_product.pStatus statement built above.
                    case ProductStatusType.暂时互斥:
                        break;
                    case ProductStatusType.返回条码:
                        break;
                    case ProductStatusType.商品下架:
                        break;
                    case ProductStatusType.商品审核中:
                        break;
                }
                _db.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                _logger.Error("更新本地库商品状态失败，sql：" + sql, null);
            }
        }


        /// <summary>
        /// Rewrites purchase price, sale price, optional VIP price and profit rate on every store
        /// relation row of the product, whatever its spec.
        /// </summary>
        public void UpateProductPrice(UpdateProductPriceReq updateProductPriceReq)
        {
            var sql = string.Empty;
            try
            {
                // Profit rate is a percentage of the sale price. For example, a sale price of 10
                // and a purchase price of 8 give (10 - 8) / 10 * 100 = 20. A sale price of 0 makes
                // the decimal division throw, so the catch logs it and the row is not changed.
                var profitRate = (updateProductPriceReq.SalePrice - updateProductPriceReq.PurPrice) / updateProductPriceReq.SalePrice * 100;
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("UPDATE pos_product_store_relation SET ");
                stringBuilder.Append($"purPrice = {updateProductPriceReq.PurPrice}," +
                    $"salePrice={updateProductPriceReq.SalePrice},");
                // A null VIP price leaves the stored vipPrice unchanged instead of clearing it.
                if (updateProductPriceReq.VipPrice != null)
                {
                    if (!string.IsNullOrEmpty(updateProductPriceReq.VipPrice.ToString()))
                    {
                        stringBuilder.Append(@$"vipPrice ={updateProductPriceReq.VipPrice},");
                    }
                }
                // profitRate goes last with no trailing comma, so each optional column added above
                // must end with a comma.
                stringBuilder.Append(@$"profitRate ={profitRate} WHERE productId = {updateProductPriceReq.ProductId}");
                sql = stringBuilder.ToString();
                _db.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "更新本地库商品价格状态失败，sql：" + sql);
            }
        }


    }


}
