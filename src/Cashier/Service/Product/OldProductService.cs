/*
 * Looks up products through IProductService by spec id or barcode and turns the results into POS
 * product models. Barcode lookups pass through SetMasterInfo, which copies the master product's
 * ids, stock, oversell flag and unit onto each slave spec and recomputes the slave's overSellFlag
 * from the master's stock. The class is marked Obsolete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Common.Global;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Product;

namespace Cashier.Service.Product;

/// <summary>
/// 商品查询
/// </summary>
[Obsolete("已废弃，商品模块已独立拆分")]
public class OldProductService
{
    private List<ProductInfoDto> GetProductByIds(IProductService productService, IEnumerable<long> ids)
    {
        // The spec ids given by GetProductModelsBySpecs are passed straight in as the ids for this
        // lookup.
        return productService.GetProductByIds(ids);
    }

    /// <summary>
    /// 根据商品规格ID查询商品
    /// </summary>
    public List<PosProductModelDto> GetProductModelsBySpecs(IProductService productService, IEnumerable<long> specIds, EnumShowMode showMode, bool useJinWeight, bool showSpec = true)
    {
        var products = GetProductByIds(productService, specIds);
        // showSpec is passed to each conversion.
        return products.Select(o => o.ToPosProductModel(showSpec)).ToList();
    }

    /// <summary>
    /// 根据条码查询商品
    /// </summary>
    public List<ProductInfoDto> GetProductsByBarcode(IProductService productService, string barcode)
    {
        var res = productService.GetProductsByBarcode(barcode);
        SetMasterInfo(res, productService);
        return res;
    }

    /// <summary>
    /// 设置主商品信息
    /// </summary>
    /// <param name="res"></param>
    /// <param name="productService"></param>
    /// <returns></returns>
    public List<ProductInfoDto> SetMasterInfo(List<ProductInfoDto> res, IProductService productService)
    {
        if (res != null && res.Any())
        {
            // specType 1 marks a slave spec; when the inventory cache has AutoUnpack set, rows
            // with packageType 1 are included as well.
            var slaveSpecIds = res.Where(x => x.specType == 1).Select(x => x.SpecId).ToList();
            if (Global.InventoryCache?.AutoUnpack == true)
            {
                slaveSpecIds = res
                    .Where(x => x.specType == 1 || x.packageType == 1)
                    .Select(x => x.SpecId)
                    .ToList();
            }
            if (slaveSpecIds.Any())
            {
                // One query fetches the masters for all slave specs at once.
                var masters = productService.QueryMProductBySlaveSpecIds(slaveSpecIds);
                if (masters != null && masters.Any())
                {
                    foreach (var item in masters)
                    {
                        //找到子商品设置主商品信息
                        var chd = res.Find(f => f.SpecId == item.SlaveSpecId);
                        chd.MasterId = item.ProductId;
                        chd.MasterSpecId = item.SpecId;
                        chd.MasterOverSellFlag = item.overSellFlag;
                        chd.MasterInvQuantity = item.invQuantity;
                        chd.MasterPuName = item.puName;
                        // The slave gets overSellFlag "0" only when the master has no stock
                        // (invQuantity 0 or less) and its own flag is "0"; otherwise "1". For
                        // example, stock 0 with flag "0" gives "0", and stock 3 gives "1".
                        if (item.invQuantity <= 0 && item.overSellFlag == "0")
                        {
                            chd.overSellFlag = "0";
                        }
                        else
                        {
                            chd.overSellFlag = "1";
                        }
                    }
                }
            }
        }
        // Returns the same list, changed in place; a null or empty list comes back unchanged.
        return res;
    }

    /// <summary>
    /// 根据条码查询商品
    /// </summary>
    public List<PosProductModelDto> GetProductModelsByBarcode(IProductService productService, string barcode, bool showSpec, EnumShowMode showMode, bool useJinWeight)
    {
        // Barcode results pass through SetMasterInfo before conversion, so the models carry the
        // master fields.
        return GetProductsByBarcode(productService, barcode).ToPosProductModels(showSpec);
    }

}
