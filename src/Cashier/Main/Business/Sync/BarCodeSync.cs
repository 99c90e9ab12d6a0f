/*
 * Moves barcode scales from the old pos_electronic_balance table into the barcode scale service,
 * copies each scale's products, and then makes sure a scale rule exists. ScaleBarCodeSync does the
 * work on a thread-pool task. QueryOldScaleBarCode reads the old rows, and SetIps turns each row
 * into one BalanceAddress that carries the row's brand, name and ids. Addresses whose IP already
 * belongs to a scale in the new service are dropped. Each remaining address is saved as a new
 * scale with fixed settings chosen by brand, its products go through ProductSync, and
 * DeleteOldScale removes the old row only when that copy did not return null. SyncRule runs last
 * on every call, even when no scale was moved.
 */
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Data.Provider;
using Cashier.Infrastructure.Global;
using Cashier.Model;
using HardwareDevice.BarcodeScale;
using HardwareDevice.Enums;
using HardwareDevice.Interface;
using HardwareDevice.Model;
using Infrastructure;
using Infrastructure.DTO.Product;
using Infrastructure.Interfaces;
using Infrastructure.Product;
using NLog;
using Scales.Share.Dtos;
using Scales.Share.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cashier.Main.Business.Sync
{
    /// <summary>
    /// The class keeps no state between calls, so ScaleBarCodeSync can run again. Only rows still
    /// left in the old table are picked up, and the IP filter skips rows whose scale already
    /// exists.
    /// </summary>
    public class BarCodeSync : IBarcodeProcess
    {
        private readonly IBarcodeScaleService _barcodeScaleService;
        private readonly IProductService _productService;
        private readonly IWaringNotice _waringNotice;
        private static ILogger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Prefix for most log messages from this class. The success message in DeleteOldScale is
        /// written without it.
        /// </summary>
        private readonly string TargetName = "【条码秤同步】";
        public BarCodeSync(IBarcodeScaleService barcodeScaleService, IProductService productService,
          IWaringNotice waringNotice)
        {
            _barcodeScaleService = barcodeScaleService;
            _productService = productService;
            _waringNotice = waringNotice;
        }

        /// <summary>
        /// Only "大华" maps to DaHua_TM. "顶尖", null and every other brand name map to Aclas_LS615.
        /// </summary>
        private BarCodeScaleModel OldConvertNewScaleBarCode(string oldName)
        {
            // The comparison is an exact ordinal string match, so extra whitespace or another
            // spelling gets the Aclas_LS615 default.
            if (oldName == "大华")
            {
                return BarCodeScaleModel.DaHua_TM;
            }
            else if (oldName == "顶尖")
            {
                return BarCodeScaleModel.Aclas_LS615;
            }
            return BarCodeScaleModel.Aclas_LS615;
        }

        /// <summary>
        /// 条码秤同步
        /// </summary>
        /// <returns></returns>
        public Task ScaleBarCodeSync()
        {
            // The returned task completes after SyncRule. An exception thrown outside the try
            // blocks faults the task and stops any remaining scales and the rule step, for example
            // from the UserInfo cast, the old-table query or AddBarcodeScale.
            return Task.Run(async () =>
            {
                //1 查询秤表
                var ips = new List<BalanceAddress>();
                // SetIps fills ips in place, with at most one entry per old row.
                SetIps(QueryOldScaleBarCode(), ips);
                if (ips.Count > 0)
                {
                    // Global.UserInfo must already hold a LoginConfirmResultData, so this sync can
                    // only run after login.
                    long tenant_id = ((LoginConfirmResultData)Global.UserInfo).user_info.tenantId;
                    long store_id = ((LoginConfirmResultData)Global.UserInfo).user_info.storeId;
                    //2 查询新秤表
                    var newScales = _barcodeScaleService.GetAllBarcodeScale(tenant_id, store_id);

                    //查到同一个秤表 则删除
                    if (newScales != null && newScales.Any())
                    {
                        foreach (var item in newScales)
                        {
                            // Scales are matched by IP only, and the port is ignored. Each new
                            // scale removes at most one entry. Example: old IPs [A, A, B] and new
                            // scales [A] leave [A, B].
                            var newScale = ips.Any(o => o.ip == item.ipAddress);
                            if (newScale)
                            {
                                var curip = ips.FirstOrDefault(o => o.ip == item.ipAddress);
                                ips.Remove(curip);
                            }
                        }
                    }
                }
                //3 同步数据
                foreach (var item in ips)
                {
                    //秤类型
                    var scaleType = OldConvertNewScaleBarCode(item.parent_balanceBrandName);
                    var barcodeScaleDto = new BarcodeScaleDto();
                    var barcode_member_setting = new BarcodeMemberSetting();
                    var barcode_promotion_setting = new BarcodeProducePromotionSetting();
                    // Starts true, so only a null result from ProductSync in a branch below keeps
                    // the old row.
                    var productsSynced = true;
                    //4 保存秤
                    switch (scaleType)
                    {
                        // Products are read by the old row id, so the product copy must finish
                        // before the old row is deleted further down. ProductSync logs its
                        // failures instead of throwing and returns null, so the old row is kept
                        // when the product copy fails.
                        case BarCodeScaleModel.Aclas_LS615:
                            // The new scale's balanceId comes from this fixed string through
                            // ToLong, not from the old row. The copied products are then tagged
                            // with that id through data.BalanceId.
                            DingJianProtocol dingJianProtocol = new DingJianProtocol()
                            {
                                device_id = item.device_id,
                                ipAddress = item.ip,
                                port = item.port,
                                isConnected = true,
                                balanceId = "19",
                                type = "0",
                                soft_ware_key = "YOUR_SOFTWARE_KEY",
                                soft_ware_version = "3.01.5",
                                isGetMember = false,
                                name = item.parent_balanceName,
                                obj = barcode_member_setting,
                                bc = barcode_promotion_setting

                            };
                            if (dingJianProtocol != null)
                            {
                                var ipAddress = new BalanceAddress() { ip = dingJianProtocol.ipAddress, port = dingJianProtocol.port };
                                barcodeScaleDto = new BarcodeScaleDto()
                                {
                                    balanceId = dingJianProtocol.balanceId.ToLong(),
                                    name = dingJianProtocol.name,
                                    ipAddress = ipAddress.ip,
                                    machineId = dingJianProtocol.device_id,
                                    port = dingJianProtocol.port,
                                    isConnected = dingJianProtocol.isConnected ? 1 : 0

                                };
                                // The result of AddBarcodeScale is not checked, so the product
                                // copy and the delete go ahead either way.
                                _barcodeScaleService.AddBarcodeScale(barcodeScaleDto);
                                // The item's BalanceId equals barcodeScaleDto.balanceId.
                                // OldScalesInfo attaches the protocol object to the item.
                                var data = BuildScaleItem(barcodeScaleDto, scaleType);
                                data.OldScalesInfo = dingJianProtocol;
                                //5 同步条码秤商品
                                productsSynced = await ProductSync(item.parent_id.ToLong(), data.BalanceId) != null;
                            }
                            break;
                        case BarCodeScaleModel.DaHua_TM:
                            // Unlike the Aclas branch, no member or promotion settings are
                            // attached. The MAC address and model number are left empty.
                            DaHuaProtocol daHuaProtocol = new DaHuaProtocol()
                            {
                                device_id = item.device_id,
                                ipAddress = item.ip,
                                macAddress = "",
                                port = item.port,
                                model_no = "",
                                guipayIP = "0.0.0.0",
                                balanceId = "22",
                                isConnected = true,
                                isGetMember = false,
                                name = item.parent_balanceName,
                                type = "1"
                            };
                            if (daHuaProtocol != null)
                            {
                                var ipAddress = new BalanceAddress() { ip = daHuaProtocol.ipAddress, port = daHuaProtocol.port };
                                barcodeScaleDto = new BarcodeScaleDto()
                                {
                                    balanceId = daHuaProtocol.balanceId.ToLong(),
                                    name = daHuaProtocol.name,
                                    ipAddress = ipAddress.ip,
                                    machineId = daHuaProtocol.device_id,
                                    port = daHuaProtocol.port,
                                    isConnected = daHuaProtocol.isConnected ? 1 : 0

                                };
                                _barcodeScaleService.AddBarcodeScale(barcodeScaleDto);
                                var data = BuildScaleItem(barcodeScaleDto, scaleType);
                                data.OldScalesInfo = daHuaProtocol;
                                //5 同步条码秤商品
                                productsSynced = await ProductSync(item.parent_id.ToLong(), data.BalanceId) != null;

                            }
                            break;
                        default:
                            break;
                    }
                    //6 删除老数据
                    if (productsSynced)
                    {
                        // A failed delete is only logged. On the next run the old row's IP matches
                        // the scale saved here, so the row is filtered out and is neither moved
                        // nor deleted again.
                        DeleteOldScale(item.parent_id.ToLong());
                    }
                }

                //7 同步规则
                SyncRule();
            });
        }

        /// <summary>
        /// 获取单个条码秤数据
        /// </summary>
        /// <param name="dto">条码秤dto</param>
        private BarcodeScaleItem BuildScaleItem(
            BarcodeScaleDto dto,
            BarCodeScaleModel type)
        {
            // Convert.ToInt32 throws if the port cannot be converted to an int, which faults the
            // sync task. IsConnected is true only for exactly 1.
            return new BarcodeScaleItem()
            {
                BalanceId = dto.balanceId,
                Name = dto.name,
                ScaleModel = type,
                IpAddress = dto.ipAddress,
                Port = Convert.ToInt32(dto.port),
                IsConnected = dto.isConnected == 1 ? true : false
            };
        }

        /// <summary>
        /// 商品同步
        /// </summary>
        /// <param name="old_balanceId"></param>
        /// <param name="new_balanceId"></param>
        private async Task<List<ScaleBarProductItem>> ProductSync(long old_balanceId, long new_balanceId)
        {
            //1 从老表查询同步到秤上的商品IDS
            var products = new List<ScaleBarProductItem>();
            // Every failure inside returns null, which the caller reads as "keep the old row". An
            // empty list means nothing needed copying.
            try
            {
                var olds_ids = _productService.GetOldBarcodeScaleIdsByBalanceId(old_balanceId);
                // Only a non-null empty list returns early. A null list is passed on to the next
                // query unchanged.
                if (olds_ids != null && !olds_ids.Any())
                {
                    _logger.Info($"{TargetName}旧版本不存在秤内商品，无需同步");
                    return products;
                }
                //2 从新表查询商品
                var news = _productService.GetAllNonStandarWeightProductsByIds(olds_ids);
                // A null result falls through to the foreach, which throws. The catch then logs it
                // and returns null.
                if (news != null && !news.Any())
                {
                    // Returns an empty list without calling the batch save, so the caller still
                    // treats this scale as synced.
                    _logger.Info($"{TargetName}查询新商品为空，无需同步");
                    return products;
                }

                // Each product is copied field by field under the new balance id, with an empty
                // HotKey and WeightWay cast to int.
                foreach (var item in news)
                {
                    // A null ExpireDays makes .Value throw. The catch then returns null without
                    // saving any of them.
                    products.Add(new ScaleBarProductItem()
                    {
                        BalanceId = new_balanceId,
                        HotKey = "",
                        ScaleBarCode = item.ScaleBarCode,
                        BarCode = item.BarCode,
                        SteelyardCode = item.SteelyardCode,
                        pName = item.pName,
                        CategoryId = item.CategoryId,
                        SpecId = item.SpecId,
                        puName = item.puName,
                        SalePrice = item.SalePrice,
                        VipPrice = item.VipPrice,
                        ExpireDays = item.ExpireDays.Value,
                        WeightWay = (int)item.WeightWay,
                        CoverImageAddress = item.CoverImageAddress
                    });
                }

                // The list is returned only when the save succeeds; a failed save returns null.
                // A failed save is logged at Info level, not as an error.
                var isSave = await _barcodeScaleService.BatchAddScaleProducts(products);
                if (isSave)
                {
                    _logger.Info($"{TargetName}秤内商品同步成功");
                }
                else
                {
                    _logger.Info($"{TargetName}秤内商品同步失败");
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, $"{TargetName}条码秤商品同步失败");
                return null;
            }

            // Reached only after a successful save, and returns every product that was saved.
            return products;
        }

        /// <summary>
        /// 规则同步
        /// </summary>
        private void SyncRule()
        {
            try
            {
                // Any non-empty value stored under ScaleRuleConfig counts as existing rules, so
                // rules that are already set are never overwritten.
                var isExit = _barcodeScaleService.GetScaleDictionaryValue("ScaleRuleConfig");
                if (!string.IsNullOrEmpty(isExit))
                {
                    _logger.Info($"{TargetName}规则已存在，无需同步设置规则");
                    return;
                }
                //创建默认规则
                var rules = _barcodeScaleService.GetBarCodeScaleDefaultRule();
                //重新保存一次规则
                var isSave = _barcodeScaleService.SaveBarCodeScaleRule(rules);
                // On success the in-memory rules are reloaded from the service rather than taken
                // from rules. A failed save logs nothing and leaves BarcodeScaleManager unchanged.
                if (isSave)
                {
                    //更新条码秤规则
                    BarcodeScaleManager.Instance.ScaleRules = _barcodeScaleService.GetBarCodeScaleRule();
                    _logger.Info($"{TargetName}设置条码秤成功");
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged and not rethrown, so a rule failure does not fault the sync
                // task.
                _logger.Error(ex, $"{TargetName}条码秤规则同步失败");
            }
        }

        /// <summary>
        /// 删除老数据条码秤
        /// </summary>
        private void DeleteOldScale(long parent_id)
        {
            try
            {
                // The old row is deleted by its id, which is the parent_id set in SetIps.
                var sql = "delete from pos_electronic_balance where id=@id";
                // Zero affected rows logs false but is not treated as an error.
                var isDelete = DbHelper.ExecuteNonQuery(sql, new { id = parent_id }) > 0;
                _logger.Info($"删除老表中的条码秤执行结果:{isDelete}");
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, $"{TargetName}删除老表中的条码秤失败");
            }
        }

        /// <summary>
        /// 删除相同的秤IP
        /// </summary>
        /// <param name="ips"></param>
        private void RemoveIps(List<BalanceAddress> ips)
        {
            long tenant_id = ((LoginConfirmResultData)Global.UserInfo).user_info.tenantId;
            long store_id = ((LoginConfirmResultData)Global.UserInfo).user_info.storeId;
            var scales = _barcodeScaleService.GetAllBarcodeScale(tenant_id, store_id);
            if (scales != null && scales.Any())
            {
                foreach (var item in scales)
                {
                    var existIp = ips.Any(o => o.ip == item.ipAddress);
                    if (existIp)
                    {
                        var curip = ips.FirstOrDefault(o => o.ip == item.ipAddress);
                        ips.Remove(curip);
                    }
                }
            }
        }

        /// <summary>
        /// 设置ip
        /// </summary>
        /// <param name="oldScale"></param>
        /// <param name="ips"></param>
        private void SetIps(List<BarCodeBalanceModel> oldScale, List<BalanceAddress> ips)
        {
            // Each old row adds at most one address. Rows with a blank or unreadable address are
            // skipped, so they are never moved or deleted.
            foreach (var scale in oldScale)
            {
                if (!string.IsNullOrWhiteSpace(scale.strIpAddress))
                {
                    // Only the first address in the list is used. An empty or unreadable list
                    // gives no address, so the row is skipped.
                    var ip = scale.strIpAddress.GetObject<List<BalanceAddress>>()?.FirstOrDefault();
                    if (ip != null && !string.IsNullOrWhiteSpace(ip.ip))
                    {
                        // The old row's data travels on the address. The brand name picks the
                        // scale type, and parent_id is used later to read products and to delete
                        // the row.
                        ip.parent_balanceBrandName = scale.balanceBrandName;
                        ip.parent_balanceName = scale.balanceName;
                        ip.parent_id = scale.id;
                        ip.parent_balanceId = scale.balanceId;
                        ips.Add(ip);
                    }
                }
            }
        }

        /// <summary>
        /// 从老表里查询条码秤
        /// </summary>
        /// <returns></returns>
        private List<BarCodeBalanceModel> QueryOldScaleBarCode()
        {
            // ipAddress is aliased to strIpAddress so it maps onto the model's string property,
            // which SetIps then turns into address objects.
            var sql = @"select
                        id,
                        balanceId,
                        balanceName,
                        balanceBrandId,
                        balanceBrandName,
                        connStatus,
                        ipAddress as strIpAddress,
                        port,
                        sendStatus,
                        tenantId,
                        storeId
                        from pos_electronic_balance
                        where  tenantId=@tenantId and storeId=@storeId";
            // The old rows are filtered by ShareData's tenant and store, while the new-scale
            // lookup uses the ids in Global.UserInfo.
            return DbHelper.SelectList<BarCodeBalanceModel>(sql, new { tenantId = ShareData.TenantId, storeId = ShareData.StoreId });
        }

        /// <summary>
        /// 同步通知
        /// </summary>
        /// <param name="args"></param>
        public void NotifyProcess(BarCodeProgressEventArgs args)
        {
        }
    }
}
