/*
 * Turns a product record into a list of positioned LabelPrintContent entries, one per template
 * element, that together describe one label. There are two template sources. GetProductLabel reads
 * the templates stored as JSON under the local app data folder, picks one by label type and passes
 * it to OldBuildPrintContents. BuildPrintContents instead works from a PrintTemplateInfo supplied
 * by the caller. Both paths copy the template size and each element's position, font and angle,
 * then fill the element's text from the record field chosen by its key, either as one combined
 * string or as a title with a separate PairedValue.
 */
using Cashier.Common.Global;
using Cashier.Common.Util;
using Newtonsoft.Json;
using Printer.Core.Models;
using Printer.Main.Enums;
using Printer.Main.Extensions;
using Printer.Main.Models.Printer.Label;
using Printer.Main.Service;
using Printer.Main.Template.Receipt.Template;
using Printer.Main.Template.Receipt;
using Printer.Template.Enums;
using Printer.Template.Models;
using Printer.Main.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Printer.Core.Enums;
using Printer.Main.Template.Models;

namespace Printer.Main.PrintTemplateBusiness
{
    /// <summary>
    /// 创建标签模板打印单据组合
    /// </summary>
    public class LabelPrintAssembly
    {
        /// <summary>
        /// Public and writable, so callers can point GetAllLabelTemplates at another file; the file
        /// is read again on every call, not cached.
        /// </summary>
        public string LabelTemplatePath = Path.Combine(Global.LocalAppDataPath, "LabelTemplate", "labelTemplates.json");
        /// <summary>
        /// 传入标签内容
        /// </summary>
        /// <param name="item">标签内容</param>
        /// <param name="type">标签类型</param>
        /// <returns></returns>
        public List<LabelPrintContent> GetProductLabel(LabelPrintModel item,int type)
        {
            // When several stored templates share the same LabelType, the first one in file order
            // is used.
            var labelTempalte= GetAllLabelTemplates().FirstOrDefault(t=>t.LabelType==type);

            if (labelTempalte != null )
                return OldBuildPrintContents(labelTempalte,item);
            // Returns null rather than an empty list when no stored template has the requested
            // type, so callers must check before iterating.
            return null;
        }

        private List<LabelPrintContent> OldBuildPrintContents(LabelTemplateModel labelTempalte, LabelPrintModel item)
        {
            // Each loop pass adds exactly one entry, so the result has one entry per element of
            // LabelContents, in the same order.
            List<LabelPrintContent> contents = new List<LabelPrintContent>();//单个标签
            
            foreach (LabelTemplateElement labelElement in labelTempalte.LabelContents)
            {
                // For the Quantity element the stored title is replaced by a weight or count
                // caption, chosen by whether weightWay is 1; every other element uses its own
                // Text.
                var name = labelElement.Key == EnumLabelTemplateElement.Quantity ?
                    item.weightWay == 1 ? "重量" : "数量" : labelElement.Text;
                // Every entry repeats the template-wide Height, Width and dot size, so each one
                // can be placed on its own.
                var content = new LabelPrintContent()
                {
                    Height = labelTempalte.Height,
                    Width = labelTempalte.Width,
                    DotWidth = labelTempalte.DotWidth,
                    DotHeight = labelTempalte.DotHeight,
                    fontSize = labelElement.Fontsize,
                    FontName = labelElement.FontName,
                    fontSizeStyle = (Printer.Template.Enums.FontStyle)(labelElement.FontWeight == "加粗" ? 4 : 0),
                    sheets = item.PrintCount,
                    x = labelElement.X,
                    y = labelElement.Y,
                    roateAngle = labelElement.Angle,
                    logoPath = labelElement.ImgPath,
                    barCodeHeight = labelElement.BarCodeHeight,
                    contentWidth = labelElement.Width,
                    contentHeight = labelElement.Height,
                    key = labelElement.Key.ToString(),
                    alignStyle = labelElement.AlignStyle,
                    data = labelTempalte.LabelType == 0 || labelElement.Key == EnumLabelTemplateElement.Pname?"":
                    $"{name}{labelElement.MiddleText}"
                };

                // Depends only on the label type and is true for types 1 and 2; when it is true,
                // the value is collected in pairedValue instead of being appended to data.
                var isSeparate = IsTitleContentLineSeparate(labelTempalte.LabelType, labelElement.Key);

                string pairedValue = null;

                // Most cases follow one pattern: the value goes into pairedValue when separate and
                // is otherwise appended to the title already in data. The exceptions replace data
                // outright (PBarCode, UploadLogo and the free and custom texts) or fill only
                // pairedValue (Weight and Amount).
                switch (labelElement.Key)
                {
                    case EnumLabelTemplateElement.StoreName:
                        if (isSeparate)
                        {
                            // The null-conditional chain gives null when UserInfo or user_info is
                            // null; in the separate layout the element then keeps its initial
                            // title text.
                            pairedValue = Global.UserInfo?.user_info?.storeName;
                        }
                        else
                        {
                            content.data += Global.UserInfo?.user_info?.storeName;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.ProduceDate:
                        if (isSeparate)
                        {
                            // Uses today's date from the local clock, not a date from the record,
                            // formatted as a four-digit year, month and day joined by hyphens.
                            pairedValue= DateTime.Now.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            content.data += DateTime.Now.ToString("yyyy-MM-dd");
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.Pname:
                        // Always appended, whatever the layout; because data starts empty for this
                        // key, the label shows the bare name with no title.
                        content.data += item.name;
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.LifeDate:
                        if (isSeparate)
                        {
                            pairedValue = item.LifeDate;
                        }
                        else
                        {
                            content.data += item.LifeDate;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.PBarCode:
                        // Replaces all of data with the raw barcode and marks the entry BarCode,
                        // so no title is drawn and isSeparate has no effect.
                        content.data = item.PBarCode;
                        content.dataType = DataType.BarCode;
                        break;
                    case EnumLabelTemplateElement.BarCode:
                        // Unlike PBarCode, this key prints the same barcode number as ordinary
                        // text, with or without its title.
                        if (isSeparate)
                        {
                            pairedValue = item.PBarCode;
                        }
                        else
                        {
                            content.data += item.PBarCode;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.OwnCoding:
                        if (isSeparate)
                        {
                            pairedValue = item.OwnCoding;
                        }
                        else
                        {
                            content.data += item.OwnCoding;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.Place:
                        if (isSeparate)
                        {
                            pairedValue = item.Place;
                        }
                        else
                        {
                            content.data += item.Place;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.Unit:
                        if (isSeparate)
                        {
                            pairedValue = item.Unit;
                        }
                        else
                        {
                            content.data += item.Unit;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.UploadLogo:
                        // The image data comes from the element's own Content and the entry is
                        // marked Bitmap; the record supplies nothing here.
                        content.data =labelElement.Content;

                        content.dataType = DataType.Bitmap;
                        break;
                    case EnumLabelTemplateElement.Spec:
                        if (isSeparate)
                        {
                            pairedValue = item.Spec;
                        }
                        else
                        {
                            content.data += item.Spec;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.Price:
                        if (isSeparate)
                        {
                            // GetAmountText drops trailing zeros, so 12.50 prints as 12.5 and
                            // 12.00 prints as 12.
                            pairedValue = GetAmountText(item.Price);
                        }
                        else
                        {
                            content.data += GetAmountText(item.Price);
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.VipPrice:
                        if (isSeparate)
                        {
                            // A null VipPrice gives an empty string. dataType is set here only in
                            // the combined form; the separate form gets Text at the pairing step
                            // below, but only when a value exists.
                            pairedValue = item.VipPrice == null ? "" : GetAmountText(item.VipPrice.Value);
                        }
                        else
                        {
                            content.data += item.VipPrice == null ? "" : GetAmountText(item.VipPrice.Value);
                            content.dataType = DataType.Text;
                        }
                        break;
                    case EnumLabelTemplateElement.SpecialPrice:

                        // A special price of zero or less counts as none and becomes an empty
                        // string; for example 0 gives "" and 8.80 gives "8.8".
                        var disCount = item.SpecialPrice > 0 ? GetAmountText(item.SpecialPrice) : "";
                        if (isSeparate)
                        {
                            pairedValue = disCount;
                        }
                        else
                        {
                            content.data += disCount;
                            content.dataType = DataType.Text;
                        }
                        break;
                    case EnumLabelTemplateElement.SpecialTime:
                        if (isSeparate)
                        {
                            pairedValue = item.SpecialTime;
                        }
                        else
                        {
                            content.data += item.SpecialTime;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.LaunchDate:
                        if (isSeparate)
                        {
                            // The value goes through Convert.ToDateTime and is then written again
                            // as year-month-day.
                            pairedValue = Convert.ToDateTime(item.LaunchDate).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            content.data += Convert.ToDateTime(item.LaunchDate).ToString("yyyy-MM-dd");
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.FreeText:
                    case EnumLabelTemplateElement.Custom1:
                    case EnumLabelTemplateElement.Custom2:
                    case EnumLabelTemplateElement.Custom3:
                        // Free text and the three custom slots print the template's fixed Content
                        // in place of the title, regardless of the record.
                        content.data = labelElement.Content;
                        content.dataType = DataType.Text;

                        break;
                    case EnumLabelTemplateElement.Weight:
                        // Weight and Amount only fill pairedValue and leave dataType untouched, so
                        // their value reaches the output only through the pairing step below,
                        // which needs label type 1 or 2.
                        pairedValue = item.WeightText;
                        break;
                    case EnumLabelTemplateElement.PackageDate:
                        if (isSeparate)
                        {
                            pairedValue = item.PackageDate;
                        }
                        else
                        {
                            content.data += item.PackageDate;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.Amount:
                        // Same handling as Weight, with the amount formatted by GetAmountText.
                        pairedValue = GetAmountText(item.Amount);
                        break;
                    case EnumLabelTemplateElement.SupplierCode:
                        if (isSeparate)
                        {
                            pairedValue = item.SupplierCode;
                        }
                        else
                        {
                            content.data += item.SupplierCode;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.SupplierName:
                        if (isSeparate)
                        {
                            pairedValue = item.SupplierName;
                        }
                        else
                        {
                            content.data += item.SupplierName;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.CategoryName:
                        if (isSeparate)
                        {
                            pairedValue = item.CategoryName;
                        }
                        else
                        {
                            content.data += item.CategoryName;
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.BrandName:
                        if (isSeparate)
                        {
                            pairedValue = item.BrandName;
                        }
                        else
                        {
                            content.data += item.BrandName;
                        }
                        content.dataType = DataType.Text;
                        break;
                        case EnumLabelTemplateElement.PurchaseSpec:
                        if (isSeparate)
                        {
                            pairedValue = item.PurchaseSpec.ToString();
                        }
                        else
                        {
                            content.data += item.PurchaseSpec.ToString();
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.ProductRequester:
                        if (isSeparate)
                        {
                            pairedValue = item.RequesterName.ToString();
                        }
                        else
                        {
                            content.data += item.RequesterName.ToString();
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.RequestQuantity:
                        if (isSeparate)
                        {
                            // The format 0.### keeps at most three decimals and drops trailing
                            // zeros; for example 2.5000 gives 2.5 and 1.23456 gives 1.235.
                            pairedValue = item.RequestQuantity.ToString("0.###");
                        }
                        else
                        {
                            content.data += item.RequestQuantity.ToString("0.###");
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.PickedQuantity:
                        if (isSeparate)
                        {
                            pairedValue = item.PickingQuantity.ToString("0.###");
                        }
                        else
                        {
                            content.data += item.PickingQuantity.ToString("0.###");
                        }
                        content.dataType = DataType.Text;
                        break;
                    case EnumLabelTemplateElement.Quantity:
                        var number = item.Quantity.ToString("0.###");
                        // Example: a Quantity of 2.5 with weightWay 1 and Unit "kg" gives "2.5kg";
                        // any other weightWay gives "2.5".
                        var quantity = item.weightWay == 1 ? $"{number}{item.Unit}" : number;

                        if (isSeparate)
                        {
                            pairedValue = quantity;
                        }
                        else
                        {
                            content.data += quantity;
                        }
                        content.dataType = DataType.Text;
                        break;
                }

                // Pairing happens only in the separate layout and only when a value was found. The
                // entry then carries the bare title in data and the value in PairedValue, and
                // MiddleText is dropped. With an empty value the entry keeps the title and
                // MiddleText set when it was created.
                if (isSeparate && !string.IsNullOrEmpty(pairedValue))
                {
                    content.IsPaired = true;
                    content.dataType = DataType.Text;
                    content.data = labelElement.Text;
                    content.PairedValue = pairedValue;
                }
                contents.Add(content);
            }
            return contents;
        }
        /// <summary>
        /// 获取模版
        /// </summary>
        /// <returns></returns>
        public List<LabelTemplateModel> GetAllLabelTemplates()
        {
            List<LabelTemplateModel> templates = null;
            if (File.Exists(LabelTemplatePath))
            {
                // Newtonsoft throws on malformed JSON, so a corrupt file surfaces as an exception
                // in GetProductLabel and in any other caller.
                templates = JsonConvert.DeserializeObject<List<LabelTemplateModel>>(FileUtil.ReadText(LabelTemplatePath));
            }
            // A missing file, or JSON that deserializes to null, gives an empty list, never null.
            return templates ?? new List<LabelTemplateModel>();
        }

        /// <summary>
        /// 标签打印
        /// </summary>
        /// <param name="labelTempalte">打印标签模版</param>
        /// <param name="item">标签打印参数</param>
        /// <returns></returns>
        public List<LabelPrintContent> BuildPrintContents(PrintTemplateInfo labelTempalte, LabelPrintModel item)
        {
            // Gets one entry per template element in order, except production date elements whose
            // value is empty, which are skipped at the end of the loop.
            List<LabelPrintContent> contents = [];//单个标签

            var templateContentList= labelTempalte.TemplateContent.Data;

            int templateWidth = 0;
            int templateHeight = 0;
            // TemplateSize is expected as width*height; for example "40*30" gives 40 and 30, and
            // any other shape leaves both at 0.
            var temWithAndHeight = labelTempalte.TemplateSize.Split('*');
            if (temWithAndHeight.Length == 2)
            {
                templateWidth = temWithAndHeight[0].ToInt();
                templateHeight = temWithAndHeight[1].ToInt();
            }

            foreach (TemplateData labelElement in templateContentList)
            {
                // Enum.TryParse is case-sensitive here, so TextAlign and Key must match enum
                // member names exactly; a failed parse leaves the out value at the enum's default.
                bool alignStyleParse = Enum.TryParse(labelElement.FontStyle.TextAlign, out AlignStyle alignStyle);
                var keyParse = Enum.TryParse(labelElement.Key, out LabelPrintKeyType labelPrintKeyType);
                var name = (labelPrintKeyType == LabelPrintKeyType.actual) ?
                item.weightWay == 1 ? "重量" : "数量" : labelElement.Name;

                // The parsed width and height serve both as the label size and as the dot size.
                var content = new LabelPrintContent()
                {
                    Height = templateHeight,
                    Width = templateWidth,
                    DotWidth = templateWidth,
                    DotHeight = templateHeight,
                    fontSize = labelElement.FontStyle.FontSize,
                    fontSizeStyle = (Printer.Template.Enums.FontStyle)(labelElement.FontStyle.FontWeight == "加粗" ? 4 : 0),
                    sheets = item.PrintCount,
                    x = labelElement.Position.X,
                    y = labelElement.Position.Y,
                    roateAngle =(int)( labelElement.Angle),
                    barCodeHeight = (int)(labelElement.BarCodeHeight),
                    contentWidth = labelElement.Size.Width,
                    contentHeight = labelElement.Size.Height,
                    key = labelElement.Key.ToString(),
                    alignStyle = alignStyle,
                    dataType = DataType.Text,
                    data = $"{name}:"
                };

                bool isShowLabelName = labelElement.IsShowLabel;

                // Layout true joins the title and value in data; false splits them into a paired
                // title and value.
                var isSeparate = labelElement.Layout;

                string valueText = null;
                // Keys that fail to parse, or have no case below, fall back to the element's fixed
                // Content.
                if (Enum.TryParse<LabelPrintKeyType>(labelElement.Key, out LabelPrintKeyType labelkeyType))
                {
                    switch (labelkeyType)
                    {
                        case LabelPrintKeyType.storeName:
                            valueText = Global.UserInfo?.user_info?.storeName;                           
                            break;
                        case LabelPrintKeyType.produceDate:
                            // Unlike the JSON path, the production date comes from the record, and
                            // an empty one makes the element drop out below.
                            valueText =item.ProduceDate;
                            break;
                        case LabelPrintKeyType.pname:
                            valueText = item.name;
                           break;
                        case LabelPrintKeyType.lifeDate:
                            valueText = item.LifeDate;
                            break;
                        // Both barcode keys switch the entry to BarCode, which skips the title
                        // handling below, so data becomes the raw code.
                        case LabelPrintKeyType.barCode:
                            valueText = item.PBarCode;
                            content.dataType = DataType.BarCode;
                            break;
                        case LabelPrintKeyType.PBarCode:
                            content.dataType = DataType.BarCode;
                            valueText = item.PBarCode;
                            break;
                        case LabelPrintKeyType.ownCoding:
                            valueText = item.OwnCoding;
                            break;
                        case LabelPrintKeyType.place:
                            valueText = item.Place;
                            break;
                        case LabelPrintKeyType.unit:
                            valueText = item.Unit;
                            break;
                        case LabelPrintKeyType.spec:
                            valueText = item.Spec;
                            break;
                        case LabelPrintKeyType.price:
                            // Prices on this path always keep two decimals (12.5 gives 12.50),
                            // unlike GetAmountText on the JSON path.
                            valueText = item.Price.ToDecimal().ToString("0.00");
                            break;
                        case LabelPrintKeyType.vipPrice:
                            valueText = item.VipPrice == null ? "" : item.VipPrice.ToDecimal().ToString("0.00");
                            break;
                        case LabelPrintKeyType.packageDate:
                            valueText = item.PackageDate;
                            break;                       
                        case LabelPrintKeyType.actual:
                            valueText = item.WeightText;
                            break;
                        case LabelPrintKeyType.amt:
                            valueText = item.Amount.ToString("0.00");
                            break;
                        case LabelPrintKeyType.supplierCode:
                            valueText = item.SupplierCode;
                            break;
                        case LabelPrintKeyType.supplierName:
                            valueText = item.SupplierName;
                            break;
                        case LabelPrintKeyType.categoryName:
                            valueText = item.CategoryName;
                            break;
                        case LabelPrintKeyType.brandName:
                            valueText = item.BrandName;
                            break;
                        default:
                            valueText = labelElement.Content;
                            break;
                    }
                }
                else
                {
                    valueText = labelElement.Content;
                }                

                // Title handling applies only to text entries whose label is shown; barcodes and
                // elements with a hidden label print the value alone. Example: with name "Price"
                // and value "12.50", Layout true gives "Price:12.50", and Layout false gives data
                // "Price" with PairedValue "12.50".
                if (content.dataType == DataType.Text & isShowLabelName)
                {
                    if (isSeparate)
                    {
                        content.data += valueText;
                    }
                    else
                    {
                        content.IsPaired = true;
                        content.data = name;
                        content.PairedValue = valueText;
                    }
                }
                else {
                    content.data = valueText;
                }
                // The key is converted again with ToLabelPrintKeyType; only the production date
                // element is dropped when its value is empty, while other empty values still
                // produce an entry.
                if (labelElement.Key.ToLabelPrintKeyType() == LabelPrintKeyType.produceDate && string.IsNullOrEmpty(valueText))
                {
                    //生产日期为空时不需要打印
                    continue;
                }
                contents.Add(content);
            }
            return contents;
        }

        /// <summary>
        /// 是否标题内容分开打印，例如“条码：1234567890”这个标题和内容是否分开打印
        /// </summary>
        /// <param name="labelType"></param>
        /// <param name="elementType"></param>
        /// <returns></returns>
        private bool IsTitleContentLineSeparate(int labelType, EnumLabelTemplateElement elementType)
        {
            // The element type is not consulted; only label types 1 and 2 print title and value
            // apart.
            return labelType == 1 || labelType == 2;
        }


        private string GetAmountText(decimal price)
        {
            // Formats with two decimals, then strips trailing zeros and a trailing separator:
            // 12.50 gives 12.5, 12.00 gives 12 and 0 gives 0. The trim runs only when the text
            // contains a period, so under a culture with another decimal separator both decimals
            // stay.
            var priceText = price.ToString("F2");
            if (priceText.Contains("."))
            {
                priceText = priceText.TrimEnd('0').TrimEnd('.');
            }
            return priceText;
        }
    }
}
