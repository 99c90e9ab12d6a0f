/*
 * Declares the barcode scale service: scale records listed per tenant and store, the products
 * loaded onto each scale (keyed by its balance id), a string key-value dictionary, and the barcode
 * rule with a default and a validation step. Most operations report their outcome as a bool. The
 * batch scale update and batch product add are asynchronous.
 */
using HardwareDevice.Model;
using Scales.Share.Dtos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Scales.Share.Interface
{
    /// <summary>
    /// 条码秤服务
    /// </summary>
    public interface IBarcodeScaleService
    {
        List<BarcodeScaleDto> GetAllBarcodeScale(long tenantId, long storeId);

        bool SaveBarcodeScale(BarcodeScaleDto barcodeScale);

        bool AddBarcodeScale(BarcodeScaleDto barcodeScale);

        bool DeleteScaleProducts(long BalanceId);

        bool UpdateBarcodeScale(BarcodeScaleDto barcodeScale);

        Task<bool> BatchUpdateBarcodeScaleAsync(List<BarcodeScaleDto> list);

        bool IsExistScaleProduct(long balanceId);

        /// <summary>
        /// Products are looked up per scale by its balance id, as in the removal and existence
        /// checks.
        /// </summary>
        List<ScaleBarProductItem> GetAllScaleBarProducts(long balanceId);

        bool RemoveAllScaleProducts(long balanceId);

        Task<bool> BatchAddScaleProducts(List<ScaleBarProductItem> products);

        bool SaveOrUpdateScaleDictionary(string key, string value);

        string GetScaleDictionaryValue(string key);

        BarcodeScaleRule GetBarCodeScaleDefaultRule();

        (bool, string) ValidateBarCode(BarcodeScaleRule rule);

        BarcodeScaleRule GetBarCodeScaleRule();

        bool SaveBarCodeScaleRule(BarcodeScaleRule rule);
    }
}
