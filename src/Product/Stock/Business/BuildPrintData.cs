/*
 * Turns stock documents (waste, stock-in, stock-out and stock-check) into flat lists of
 * VariableValueTemplate entries that a print template looks up by TicketKeyType key. Each public
 * BuildPrint_ method returns null for a null response. Otherwise it appends text header entries in
 * a fixed order, then a DataType.List entry filled by its private GetProductList_ partner, then
 * the summary entries. The store name comes from the shared Global.UserInfo and the print time
 * from the local clock, so the output also depends on state outside the response. The response's
 * HidPurchasePrice flag replaces both the JIN_E total and each line's price with "**".
 */
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Print;
using Cashier.Common.Share;
using Product.Stock.Model;
using Shared.Language.Helper;
using System.Globalization;

namespace Product.Stock.Business
{
    /// <summary>
    /// Holds only static builders with no state of their own. The order of the Add calls is the
    /// order in which the entries appear in the returned list.
    /// </summary>
    public class BuildPrintData
    {
        /// <summary>
        /// Builds the 11 entries of a waste ticket: seven text headers, then the product list, then
        /// SHANG_PING_QFZ, HE_JI and JIN_E.
        /// </summary>
        public static List<VariableValueTemplate> BuildPrint_Waste(InvWasteDetailModel response)
        {
            // A null response yields null rather than an empty list, so callers must check the
            // result before printing.
            if (response is null)
            {
                return default;
            }
            List<VariableValueTemplate> templateValues = new List<VariableValueTemplate>();
            // The store name is read from the logged-in user info. If Global.UserInfo or its
            // user_info is null, the entry is still added, with a null Value.
            var content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DIAN_MING.ToString(),
                Value = Global.UserInfo?.user_info?.storeName
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.SHANG_PING_DAN_HAO.ToString(),
                Value = response.WasteNo
            };
            templateValues.Add(content);

            // The print time is the local clock at build time, formatted as yyyy-MM-dd HH:mm:ss
            // with a 24-hour clock. It is separate from the document's own time, which goes in the
            // next entry.
            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DA_YIN_SHI_JIAN.ToString(),
                Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            templateValues.Add(content);

            // WasteTime is placed as the response carries it, with no formatting applied here.
            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.CHUAN_DI_RI_QI.ToString(),
                Value = response.WasteTime,
            };
            templateValues.Add(content);

            // WasteTypeConvert is used as a lookup key for LocalizationHelper.GetString rather
            // than being printed directly.
            content = new VariableValueTemplate
            {
               DataType = DataType.Text,
               Key = TicketKeyType.LEI_XIN.ToString(),
                Value = LocalizationHelper.GetString(response.WasteTypeConvert),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.XIAO_SHOU_BEI_ZHU.ToString(),
                Value = response.WasteReason
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.ZHI_DAN_REN.ToString(),
                Value = response.CreateUser
            };
            templateValues.Add(content);

            // This entry carries a List<Tuple<string,string,string>> instead of a string, so it is
            // tagged DataType.List.
            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.SHANG_PING_LB.ToString(),
                Value = GetProductList_Waste(response),
            };
            templateValues.Add(content);

            // On waste tickets this slot holds the localized text of WasteSpecies. The stock-in
            // and stock-out builders put ProductCategoryNum here, and the check builder leaves it
            // out.
            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.SHANG_PING_QFZ.ToString(),
                Value = LocalizationHelper.GetString(response.WasteSpecies.ToString()),
            };
            templateValues.Add(content);

            // Total is printed with at most two decimals and no trailing zeros: 3.50 prints as 3.5
            // and 4.00 as 4.
            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.HE_JI.ToString(),
                Value = response.Total.ToString("0.##"),
            };
            templateValues.Add(content);

            // When HidPurchasePrice is set the amount is shown as "**". Otherwise Consts.RMBSign
            // is prefixed, so a TotalPrice of 12.5 prints as RMBSign followed by 12.5.
            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.JIN_E.ToString(),
                Value = response.HidPurchasePrice ? "**" : Consts.RMBSign + response.TotalPrice.ToString("0.##"),
            };
            templateValues.Add(content);
            return templateValues;
        }

        /// <summary>
        /// Maps each waste line to a tuple of product name, quantity with unit, and line price or
        /// "**". When WasteList fails the IsNotNullAndEmpty check, the result is an empty list,
        /// never null.
        /// </summary>
        private static List<Tuple<string, string, string>> GetProductList_Waste(InvWasteDetailModel response)
        {
            var ItemList = new List<Tuple<string, string, string>>();
            Tuple<string, string, string> Item = null;
            if (response.WasteList.IsNotNullAndEmpty())
            {
                foreach (var x in response.WasteList)
                {
                    // The quantity keeps up to three decimals and is joined to the unit with no
                    // space, so 1.2500 with unit kg becomes 1.25kg. The price keeps two decimals.
                    Item = Tuple.Create(x.ProductName, x.WasteQuantity.ToDecimal().ToString("0.###") + x.UnitName, (response.HidPurchasePrice ? "**" : Consts.RMBSign + x.WasteTotalPrice.ToString("0.##")));
                    ItemList.Add(Item);
                }
            }

            return ItemList;
        }

        /// <summary>
        /// Builds the stock-in ticket with the same layout as waste, using InStockDetailModel
        /// fields. Supplier and BusinessNo entries are inserted before ZHI_DAN_REN only when they
        /// are non-empty, so the list holds 11 to 13 entries.
        /// </summary>
        public static List<VariableValueTemplate> BuildPrint_In(InStockDetailModel response)
        {
            if (response is null)
            {
                return default;
            }
            List<VariableValueTemplate> templateValues = new List<VariableValueTemplate>();
            var content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DIAN_MING.ToString(),
                Value = Global.UserInfo?.user_info?.storeName
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.SHANG_PING_DAN_HAO.ToString(),
                Value = response.ReceiptNo
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DA_YIN_SHI_JIAN.ToString(),
                Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.CHUAN_DI_RI_QI.ToString(),
                Value = response.CreateTime,
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.LEI_XIN.ToString(),
                Value = LocalizationHelper.GetString(response.BusinessTypeConvert),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.XIAO_SHOU_BEI_ZHU.ToString(),
                Value = response.Remark
            };
            templateValues.Add(content);

            // When the supplier is null or empty, the GONGYING_SHANG key is left out of the list
            // entirely rather than added with a blank value.
            if (!string.IsNullOrEmpty(response.SupplierName))
            {
                content = new VariableValueTemplate
                {
                    DataType = DataType.Text,
                    Key = TicketKeyType.GONGYING_SHANG.ToString(),
                    Value = response.SupplierName
                };
                templateValues.Add(content);
            }

            if(!string.IsNullOrEmpty(response.BusinessNo))
            {
                content = new VariableValueTemplate
                {
                    DataType = DataType.Text,
                    Key = TicketKeyType.CAI_GOU_DAN_HAO.ToString(),
                    Value = response.BusinessNo
                };
                templateValues.Add(content);
            }
           

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.ZHI_DAN_REN.ToString(),
                Value = response.CreateUser
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.SHANG_PING_LB.ToString(),
                Value = GetProductList_In(response),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.SHANG_PING_QFZ.ToString(),
                Value = response.ProductCategoryNum.ToString(),
            };
            templateValues.Add(content);

            // Total is converted by ToDecimal with NumberStyles.Currency, a style that accepts a
            // currency symbol and thousands separators. It is then printed with at most two
            // decimals.
            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.HE_JI.ToString(),
                Value = response.Total.ToDecimal(0,NumberStyles.Currency).ToString("0.##"),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.JIN_E.ToString(),
                Value = response.HidPurchasePrice ? "**" : Consts.RMBSign + response.TotalPrice.ToDecimal(0, NumberStyles.Currency).ToString("0.##"),
            };
            templateValues.Add(content);
            return templateValues;
        }

        /// <summary>
        /// Builds the same tuple shape as the waste list, from ReceiptList. Here the quantity keeps
        /// only two decimals, so 3.1234 prints as 3.12.
        /// </summary>
        private static List<Tuple<string, string, string>> GetProductList_In(InStockDetailModel response)
        {
            var ItemList = new List<Tuple<string, string, string>>();
            Tuple<string, string, string> Item = null;
            if (response.ReceiptList.IsNotNullAndEmpty())
            {
                foreach (var x in response.ReceiptList)
                {
                    Item = Tuple.Create(x.ProductName, x.ActualInvNum.ToDecimal(0, NumberStyles.Currency).ToString("0.##") + x.UnitName, (response.HidPurchasePrice ? "**" : Consts.RMBSign + x.ProductTotalPrice.ToDecimal(0, NumberStyles.Currency).ToString("0.##")));
                    ItemList.Add(Item);
                }
            }

            return ItemList;
        }

        /// <summary>
        /// Builds the stock-out ticket from the same InStockDetailModel type used for stock-in. It
        /// has no supplier entry and always includes CAI_GOU_DAN_HAO, giving 12 entries.
        /// </summary>
        public static List<VariableValueTemplate> BuildPrint_Out(InStockDetailModel response)
        {
            if (response is null)
            {
                return default;
            }
            List<VariableValueTemplate> templateValues = new List<VariableValueTemplate>();
            var content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DIAN_MING.ToString(),
                Value = Global.UserInfo?.user_info?.storeName
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.SHANG_PING_DAN_HAO.ToString(),
                Value = response.ReceiptNo
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DA_YIN_SHI_JIAN.ToString(),
                Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.CHUAN_DI_RI_QI.ToString(),
                Value = response.CreateTime,
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.LEI_XIN.ToString(),
                Value = LocalizationHelper.GetString(response.BusinessTypeConvert),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.XIAO_SHOU_BEI_ZHU.ToString(),
                Value = response.Remark
            };
            templateValues.Add(content);

            // Unlike BuildPrint_In, there is no emptiness check here, so the key is present even
            // when BusinessNo is null or empty.
            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.CAI_GOU_DAN_HAO.ToString(),
                Value = response.BusinessNo
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.ZHI_DAN_REN.ToString(),
                Value = response.CreateUser
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.SHANG_PING_LB.ToString(),
                Value = GetProductList_Out(response),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.SHANG_PING_QFZ.ToString(),
                Value = response.ProductCategoryNum.ToString(),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.HE_JI.ToString(),
                Value = response.Total.ToDecimal(0, NumberStyles.Currency).ToString("0.##"),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.JIN_E.ToString(),
                Value = response.HidPurchasePrice ? "**" : Consts.RMBSign + response.TotalPrice.ToDecimal(0, NumberStyles.Currency).ToString("0.##"),
            };
            templateValues.Add(content);
            return templateValues;
        }

        /// <summary>
        /// Formats each ReceiptList row the same way as GetProductList_In: a two-decimal quantity
        /// plus unit, and a masked or RMBSign-prefixed price.
        /// </summary>
        private static List<Tuple<string, string, string>> GetProductList_Out(InStockDetailModel response)
        {
            var ItemList = new List<Tuple<string, string, string>>();
            Tuple<string, string, string> Item = null;
            if (response.ReceiptList.IsNotNullAndEmpty())
            {
                foreach (var x in response.ReceiptList)
                {
                    Item = Tuple.Create(x.ProductName, x.ActualInvNum.ToDecimal(0, NumberStyles.Currency).ToString("0.##") + x.UnitName, (response.HidPurchasePrice ? "**" : Consts.RMBSign + x.ProductTotalPrice.ToDecimal(0, NumberStyles.Currency).ToString("0.##")));
                    ItemList.Add(Item);
                }
            }

            return ItemList;
        }

        /// <summary>
        /// Builds the 10-entry stock-check ticket from InvCheckListResp. It has no SHANG_PING_QFZ
        /// entry, so a template using that key gets no value for check documents.
        /// </summary>
        public static List<VariableValueTemplate> BuildPrint_Check(Product.Model.Stock.InvCheckListResp response)
        {
            if (response is null)
            {
                return default;
            }
            List<VariableValueTemplate> templateValues = new List<VariableValueTemplate>();
            var content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DIAN_MING.ToString(),
                Value = Global.UserInfo?.user_info?.storeName
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.SHANG_PING_DAN_HAO.ToString(),
                Value = response.CheckNo
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.DA_YIN_SHI_JIAN.ToString(),
                Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            templateValues.Add(content);

            // OperateTime goes through LocalizationHelper.GetString like the type field, whereas
            // the other builders pass their date through directly.
            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.CHUAN_DI_RI_QI.ToString(),
                Value = LocalizationHelper.GetString(response.OperateTime),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.LEI_XIN.ToString(),
                Value = LocalizationHelper.GetString(response.CheckTypeConvert),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.XIAO_SHOU_BEI_ZHU.ToString(),
                Value = response.Reason
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.Text,
                Key = TicketKeyType.ZHI_DAN_REN.ToString(),
                Value = response.CreateUser
            };
            templateValues.Add(content);

            // The check-list helper receives the rows and the hide flag separately instead of the
            // whole response.
            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.SHANG_PING_LB.ToString(),
                Value = GetProductList_Check(response.CheckList,response.HidPurchasePrice),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.HE_JI.ToString(),
                Value = response.Total.ToDecimal(0, NumberStyles.Currency).ToString("0.##"),
            };
            templateValues.Add(content);

            content = new VariableValueTemplate
            {
                DataType = DataType.List,
                Key = TicketKeyType.JIN_E.ToString(),
                Value = response.HidPurchasePrice ? "**" : Consts.RMBSign + response.TotalPrice.ToDecimal(0, NumberStyles.Currency).ToString("0.##"),
            };
            templateValues.Add(content);
            return templateValues;
        }

        /// <summary>
        /// Maps check rows to a tuple of name, CheckUpNum with unit at up to three decimals, and
        /// CheckUpAmount or "**". A list that fails IsNotNullAndEmpty gives an empty result.
        /// </summary>
        private static List<Tuple<string, string, string>> GetProductList_Check(List<Product.Model.Stock.InvCheckListVo> response,bool hidPurchasePrice)
        {
            var ItemList = new List<Tuple<string, string, string>>();
            Tuple<string, string, string> Item = null;
            if (response.IsNotNullAndEmpty())
            {
                foreach (var x in response)
                {
                    Item = Tuple.Create(x.ProductName, x.CheckUpNum.ToDecimal(0, NumberStyles.Currency).ToString("0.###") + x.UnitName, (hidPurchasePrice ? "**" : Consts.RMBSign + x.CheckUpAmount.ToDecimal(0, NumberStyles.Currency).ToString("0.##")));
                    ItemList.Add(Item);
                }
            }

            return ItemList;
        }
    }
}
