/*
 * Static mappers turn local entities and DTOs into upload or display models. System settings
 * become UploadSubjectInfoMode objects, and payment-sign strings become MiveDorPaymentMethod
 * values through enum metadata that is built lazily on first use. Product DTOs become
 * PosProductItemsModel objects with a new-product label and time-price, weighing or counting tips.
 * Shift data takes two steps: ShiftDataItem rows become ShiftItem objects through ToShiftItem,
 * then ToShiftTicketsUploadModelV2 wraps that list with the PosShiftLog header fields in
 * short-named upload fields. Order-detail DTOs become per-product and per-category shift rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cashier.Common.Enums;
using Cashier.Common.Util;
using Cashier.Dtos.Order;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Invocation;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.Product;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;

namespace Cashier.Model.Common.Converter
{
    /// <summary>
    /// 实体类类型转换
    /// </summary>
    public static class EntityConverter
    {
        /// <summary>
        /// 转换到模型类型
        /// </summary>
        /// <param name="systemSetting"></param>
        /// <returns></returns>
        public static UploadSubjectInfoMode ToUploadSubjectInfoMode([AllowNull] SystemSetting systemSetting)
        {
            // ToEmptyMode copies the id as text plus base value, show number and base name; the
            // parameter is marked AllowNull and the null case is left to SupplyWithDefault.
            UploadSubjectInfoMode ToEmptyMode(SystemSetting setting) => new UploadSubjectInfoMode()
            {
                id = setting.ID.ToStringEx(),
                baseValue = setting.baseValue,
                showNumber = setting.showNumber,
                baseName = setting.baseName
            };

            return systemSetting.SupplyWithDefault(ToEmptyMode);
        }
        /// <summary>
        /// 转换为列表
        /// </summary>
        /// <param name="systemSettings"></param>
        /// <returns></returns>
        public static List<UploadSubjectInfoMode> ToUploadSubjectInfoModeList([AllowNull] this IEnumerable<SystemSetting> systemSettings)
        {
            // Handling of a null or empty sequence is delegated to GetListWithEmptyDefault;
            // otherwise each setting maps to one model, in input order.
            return systemSettings.GetListWithEmptyDefault(innerSettins =>
            {
                return innerSettins.Select(o => ToUploadSubjectInfoMode(o)).ToList();
            });
        }
        /// <summary>
        /// 支付方式字典
        /// </summary>
        private static List<EnumMetaAttribute> PaymentMethodMetas => _lazyPaymentMethodMetas.Value;
        /// <summary>
        /// 支付方式的Spy
        /// </summary>
        private static Lazy<List<EnumMetaAttribute>> _lazyPaymentMethodMetas = new(() => EnumUtil.GetEnumMetas(typeof(MiveDorPaymentMethod)));

        /// <summary>
        /// 支付方式编号转换
        /// </summary>
        /// <param name="paymentSign">来自扫呗的支付方式字符串</param>
        /// <returns></returns>
        public static MiveDorPaymentMethod ConvertToPaymentMethod(string paymentSign)
        {
            // The metadata list is created once, on first access through the Lazy field, from
            // MiveDorPaymentMethod's enum metas. Matching on Code is exact and case-sensitive, and
            // Find takes the first entry when codes repeat.
            var item = PaymentMethodMetas.Find(o => o.Code == paymentSign);
            if (item == null)
            {
                // A sign with no matching code, including null, falls back to Other instead of
                // throwing.
                return MiveDorPaymentMethod.Other;
            }

            // The matched meta's Value is cast straight to the enum, so it must hold the member's
            // underlying number.
            return (MiveDorPaymentMethod)item.Value;
        }
 
        public static PosProductItemsModel ToPosProductItemsModel([AllowNull] PosProductModelDto source, int newProductDays, bool showSpec)
        {
            if (source == null)
            {
                // A null DTO yields null despite the non-nullable return type, so a list
                // conversion can contain null elements.
                return null!;
            }

            // One new-product check drives both IsNewProduct and the "新品" label, so the two never
            // disagree.
            var completed = ProductHelper.IsNewProduct(source.createDate.ToDateTime(), newProductDays);
            var model = new PosProductItemsModel()
            {
                puName = source.puName,
                ProductId = source.id,
                StorageAddress = ResourceUtil.BuildOssmapImageUrl(source.storageAddress, true),
                SpecId = source.specId.ToString(),
                SalePrice = source.salePrice,
                IsNewProduct = completed,
                NewInfo = completed ? "新品" : "",
                ShowName = ProductHelper.GetShowName(source.name, source.specName, showSpec),
                BarCode = source.barCode,
                CategoryId = source.categoryId,
                Pstatus = source.Pstatus,
                PurchasePrice = source.purPrice,
                PostPrice = source.postPrice,
                CostPrice = source.costPrice,
                VipPrice = source.vipPrice,
                AiMatchId = source.AiMatchId,
                IsFromAiSearch = source.IsFromAiSearch,
                AddSource = source.AddSource,
                overSellFlag = source.overSellFlag,
                isSellOut = source.isSellOut,
                stockQuantity = source.stockQuantity,
                MasterId = source.MasterId,
                MasterSpecId = source.MasterSpecId,
                MasterInvQuantity = source.MasterInvQuantity,
                MasterOverSellFlag = source.MasterOverSellFlag,
                MasterPuName = source.MasterPuName,
            };

            // Tip labels fill TipDesc1 first and TipDesc2 second. For example, a time-priced
            // weighed item ends with TipDesc1 "时价" and TipDesc2 "称重", while a plain weighed item
            // gets "称重" in TipDesc1.
            if (source.TimePriceFlag)
            {
                model.ShowWeightTip = true;
                model.TipDesc1 = "时价";
            }
            // For ptype 2, weighing is marked by slaveProductType "11". All other ptypes use
            // weightWay instead, where 1 means weighing and 2 means counting.
            if (source.ptype == 2)
            {
                if (source.slaveProductType == "11")
                {

                    if (string.IsNullOrEmpty(model.TipDesc1))
                    {
                        model.TipDesc1 = "称重";
                    }
                    else
                    {
                        model.TipDesc2 = "称重";
                    }
                    model.ShowWeightTip = true;
                }
            }
            else
            {
                // Any positive weightWay sets ShowWeightTip. A value other than 1 or 2 adds no
                // label, so only a time-price tip, if any, is shown.
                if (source.weightWay > 0)
                {
                    if (source.weightWay == 1)
                    {
                        if (string.IsNullOrEmpty(model.TipDesc1))
                        {
                            model.TipDesc1 = "称重";
                        }
                        else
                        {
                            model.TipDesc2 = "称重";
                        }
                    }

                    if (source.weightWay == 2)
                    {
                        if (string.IsNullOrEmpty(model.TipDesc1))
                        {
                            model.TipDesc1 = "计数";
                        }
                        else
                        {
                            model.TipDesc2 = "计数";
                        }
                    }

                    model.ShowWeightTip = true;
                }
            }

            return model;
        }

        public static List<PosProductItemsModel> ToPosProductItemsModels(List<PosProductModelDto> sources, 
            int newProductDays, EnumShowMode showMode, bool useJinWeightUnit, 
            string customWeightUnit, bool showSpec, bool useJinWeight, string weightUnitName)
        {
            // Each DTO converts independently and keeps its position; a null list makes Select
            // throw ArgumentNullException.
            return sources.Select(o => ToPosProductItemsModel(o, newProductDays, showSpec)).ToList();
        }
        /// <summary>
        /// 转为为班次V2款流水项
        /// </summary>
        /// <param name="shiftItem"></param>
        /// <returns></returns>
        private static ShiftTicketPayUploadReqsItemV2 ToShiftTicketPayUploadReqsItemV2(ShiftItem shiftItem)
        {
            // int.Parse throws FormatException when BusinessType is not numeric; ToShiftItem's
            // default "0" parses to 0.
            return new ShiftTicketPayUploadReqsItemV2()
            {
                bt = int.Parse(shiftItem.BusinessType),
                pd = shiftItem.PayDirection,
                ps = shiftItem.PaymentMethodNo,
                pt = shiftItem.PaymentTypeCode,
                cnt = shiftItem.Quantity,
                amt = shiftItem.Amount
            };
        }
        /// <summary>
        /// 班次V2款
        /// </summary>
        /// <param name="posShiftLog"></param>
        /// <param name="shiftItems"></param>
        /// <returns></returns>
        public static ShiftTicketsUploadModelV2 ToShiftTicketsUploadModelV2(Infrastructure.Model.PosShiftLog posShiftLog, List<ShiftItem> shiftItems)
        {
            // cid and shid both carry the log ID as text, and cbamt is fixed at zero. Items
            // convert in order, so one item with a non-numeric BusinessType makes the whole
            // conversion throw.
            return new ShiftTicketsUploadModelV2()
            {
                cbamt = decimal.Zero,
                cid = posShiftLog.ID.ToString(),
                dn = posShiftLog.DeviceName,
                ip = posShiftLog.Ip,
                mac = posShiftLog.DeviceId,
                edt = posShiftLog.Enddealtime,
                fdt = posShiftLog.Firstdealtime,
                cbi = posShiftLog.Imprest,
                memo = posShiftLog.Memo,
                err = posShiftLog.Err,
                no = posShiftLog.No,
                pno = posShiftLog.Posno,
                et = posShiftLog.Shifttime,
                st = posShiftLog.Starttime,
                shid = posShiftLog.ID.ToString(),
                shno = "00",         // 班次编号（班次唯一编号）  收银机班次id
                shname = posShiftLog.Name,//班次名称
                cbta = posShiftLog.ShiftAmount,
                list = shiftItems.Select(o => ToShiftTicketPayUploadReqsItemV2(o)).ToList(),
            };
        }


        public static ShiftItem ToShiftItem(this Shift.ShiftDataItem source, Shift.ShiftDataItem? parentsouse = null, int payDirection = 0, string businessType = "0")
        {
            var target = new ShiftItem();
            // Without a parent, the row is itself the payment method and both payment-type fields
            // stay empty. With a parent, the parent supplies the method code and name, and the row
            // supplies the sub-type code and name.
            if (parentsouse == null)
            {
                // Amount strips leading and trailing half-width and full-width yuan signs before
                // parsing, so "¥12.50" becomes 12.50.
                target = new ShiftItem
                {
                    BusinessType = businessType,
                    PayDirection = payDirection,
                    PaymentMethodNo = source.Code,
                    PaymentMethodName = source.TypeName,
                    PaymentTypeCode = "",
                    PaymentType = "",

                    Quantity = source.Quantity.ToInt(),
                    Amount = source.Amount.Trim(new char[] { '¥', '￥' }).ToDecimal(),
                };
            }
            else
            {
                target = new ShiftItem
                {
                    BusinessType = businessType,
                    PayDirection = payDirection,
                    PaymentMethodNo = parentsouse.Code,
                    PaymentMethodName = parentsouse.TypeName,
                    PaymentTypeCode = source.Code,
                    PaymentType = source.TypeName,

                    Quantity = source.Quantity.ToInt(),
                    Amount = source.Amount.Trim(new char[] { '¥', '￥' }).ToDecimal(),
                };
            }
            // Direction 1 forces a negative amount whatever sign the text had: "¥12.50" and
            // "-12.50" both end as -12.50. Other directions keep the parsed sign.
            if (payDirection == 1)
            {
            target.Amount = -Math.Abs(target.Amount);
            }
            
            return target;
        }
        /// <summary>
        /// 转换为商品项
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static ShiftProductItem ToShiftProductItem(this SymeDorOrderDetailDto source)
        {
            
            // A product row takes the line's price, sale quantity and subtotal amount along with
            // its unit and category.
            return new ShiftProductItem()
            {
                Price = source.ProdPrice,
                ProductName = source.ProductName,
                Quantity = source.SaleQuantity,
                SpecId= source.SpecId,
                Amount = source.ProdSubtotalAmt,
                UnitId = source.UnitId,
                UnitName = source.UnitName,
                CategoryId= source.CategoryId,
                CategoryName=source.CategoryName,
            };
        }
        /// <summary>
        /// 转换为商品项
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static ShiftProductCategoryItem ToShiftProductCategoryItem(this SymeDorOrderDetailDto source)
        {

            // A category row uses the paid amount, not the subtotal. A null category name becomes
            // "", while parent names pass through unchanged; no aggregation by category happens
            // here.
            return new ShiftProductCategoryItem()
            {
                CategoryId = source.CategoryId,
                CategoryName = source.CategoryName ?? "",
                ParentCategoryId = source.ParentCategoryId,
                ParentCategoryName = source.ParentCategoryName,
                Quantity = source.SaleQuantity,
                Amount = source.ProdPaidAmt,
            };
        }
    }
}
