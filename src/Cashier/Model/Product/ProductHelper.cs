/*
 * Stateless helpers for checkout. They check a scanned barcode's characters, spot the two fixed
 * no-barcode codes and reject products whose status forbids sale. They also decide whether a
 * product still counts as new and format display names, log tags and expiry text. CheckForSale
 * parses the DTO's status string into ProductStatus and passes it, with barcode and name, to
 * CheckProductStatusForSale, which throws ServiceException for blocked statuses. The display-name
 * and info-tag helpers use the "name(spec)" form with no space before the parenthesis, and drop it
 * when the spec name is empty.
 */
using Cashier.Common.Validation;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Model.DbEntity;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cashier.Infrastructure.Helper;

namespace Cashier.Model.Product
{
    public static class ProductHelper
    {
        /// <summary>
        /// 扫码枪扫到二维码和一维码
        /// </summary>
        private const string SCAN_BARCODE = "(?i)^[0-9a-z_-]+$";


        /// <summary>
        /// 判断是否为合法的扫码枪扫入的商品条码
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns>true:合法的商品 false:不合法的商品</returns>
        public static bool IsValidBarcode(string barcode)
        {
            // Matches one or more letters a–z of either case, digits, underscores or hyphens and
            // nothing else: "Ab-1_2" passes, while "Ab 12" and "" fail; a null barcode makes
            // Regex.IsMatch throw.
            return Regex.IsMatch(barcode, SCAN_BARCODE);
        }


        /// <summary>
        /// 判断是否为无码商品
        /// </summary>
        /// <param name="product"></param>
        /// <returns>是无码商品返回true,否则返回false</returns>
        public static bool IsNoBarcodeProduct(PosProductModelDto product)
        {
            // Null-safe: a null product or barcode compares unequal to both codes and returns
            // false.
            return product?.barCode == "999999" || product?.barCode == "999998";
        }


        public static void CheckForSale(PosProductModelDto productModel)
        {
            ValidationUtil.RequireNotNull(productModel, "商品不存在");
            // The raw status string is parsed with ProductStatus.Deleted supplied as the second
            // argument before the shared check runs.
            var productStatus = EnumUtil.Parse(productModel.Pstatus, ProductStatus.Deleted);
            var barCode = productModel.barCode;
            var productNAME = productModel.name;
            CheckProductStatusForSale(productStatus, barCode, productNAME);
        }

        public static void CheckProductStatusForSale(ProductStatus productStatus, string barCode, string productNAME)
        {
            var tips = $"商品[{barCode} {productNAME}]";
            // Normal and UnStepDone pass; Eliminated, InApproval, SaleDisabled and Deleted throw
            // with the product tag; any other status falls through without an error.
            switch (productStatus)
            {
                case ProductStatus.Normal:
                case ProductStatus.UnStepDone:
                    //正常状态商品
                    break;
                case ProductStatus.Eliminated:
                    throw new ServiceException(tips + "已淘汰");
                case ProductStatus.InApproval:
                    throw new ServiceException(tips + "正在审批中");
                case ProductStatus.SaleDisabled:
                    throw new ServiceException(tips + "已停售");
                case ProductStatus.Deleted:
                    throw new ServiceException(tips + "已删除");
            }
        }

        /// <summary>
        /// 商品创建时间大于
        /// </summary>
        /// <returns></returns>
        public static bool IsNewProduct(DateTime createDate, int newProductDays)
        {
            var day = DateTime.Now - createDate;

            // Whole days only: with newProductDays 7, an age of 7 days 23 hours gives Days 7 and
            // counts as new, while 8 days does not; a limit of 0 or less is never new.
            return newProductDays > 0 && !(day.Days > newProductDays);
        }


        public static string GetShowName(string productName, string specName, bool showSpec)
        {
            if (!showSpec)
            {
                return productName;
            }
            // An empty spec falls back to the bare name: ("Tea", "500ml", true) gives
            // "Tea(500ml)", and ("Tea", "", true) gives "Tea".
            if (!string.IsNullOrEmpty(specName))
            {
                return productName + "(" + specName + ")";
            }
            return productName;
        }

        public static string GetShowNameDefault(string productName, string specName)
        {
            return GetShowName(productName, specName, true);
        }


        public static bool IsMultiSpecProduct(List<PosProductModelDto> list)
        {
            if( list.IsNotNullAndEmpty()){
                // Groups by product id and reports true only when every entry shares one id, so a
                // single entry also counts; when the guard fails it returns false.
                var itemGroups = list.GroupBy(o => o.id);
                return itemGroups.Count() == 1;            
            }
            return false;
        }


        /// <summary>
        /// 获取显示的商品名称  商品名称（规格名称）
        /// </summary>
        /// <param name="orderItem"></param>
        /// <returns></returns>
        public static string GetShowName(PosOrderItem orderItem)
        {
            // Same "name(spec)" form as GetShowName with showSpec true, read from an order item.
            if (!orderItem.Specname.IsNullOrEmpty())
            {
                return orderItem.Productname + "(" + orderItem.Specname + ")";
            }

            return orderItem.Productname;
        }

        /// <summary>
        /// 获取 商品[barcode 商品名称 规格名称]
        /// </summary>
        /// <param name="orderItem"></param>
        /// <returns></returns>
        public static string GetInfoTag(PosOrderItem orderItem)
        {
            return GetInfoTagCore(orderItem.Barcode, orderItem.Productname, orderItem.Specname);
        }

        /// <summary>
        /// 获取 商品[barcode 商品名称 规格名称]
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="productName"></param>
        /// <param name="specName"></param>
        /// <returns></returns>
        private static string GetInfoTagCore(string barcode, string productName, string specName)
        {
            // Example: "123", "Tea", "500ml" gives "商品[123 Tea(500ml)]"; with no spec it gives
            // "商品[123 Tea]".
            var specStr = specName.IsNullOrEmpty() ? "" : $"({specName})";
            return $"商品[{barcode} {productName}{specStr}]";
        }

        public static bool IsParentType(ProductType productType)
        {
            // Binding and PackProductParent are the parent kinds; IsChildType mirrors this with
            // their child counterparts.
            return productType == ProductType.Binding || productType == ProductType.PackProductParent;
        }

        public static bool IsChildType(ProductType productType)
        {
            return productType == ProductType.BindingChild || productType == ProductType.PackProductChild;
        }


        /// <summary>
        ///获取日志标签
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public static string GetProductLogTag(PosProductModelDto product)
        {
            // Returns an empty string for null so callers can embed the tag in a log line without
            // a check.
            if (product == null) return "";

            // Unlike GetInfoTag, the spec name is space-separated and specId is appended, e.g.
            // "商品[123 Tea 500ml specId=5]".
            return $"商品[{product.barCode} {product.name} {product.specName} specId={product.specId}]";
        }


        //-1 为跟随部门
        public static string BuildExpireDescription(int unifiedExpireDays)
        {
            // Only -1 maps to "-"; 0 and other negatives print as numbers.
            switch (unifiedExpireDays)
            {
                case -1:
                    return "-";
                default:
                    return unifiedExpireDays.ToString();
            }
        }

        public static string BuildExpireDescription(bool expire, int expireDays)
        {
            // When expire is false the days are ignored and "-" is returned.
            return expire == false ? "-" : expireDays.ToString();
        }
    }
}
