/*
 * Label template elements. Each named field carries a LabelShowText attribute whose Text is its
 * Chinese caption. Values run without gaps from StoreName = 0 to Quantity = 30, and FreeText = -1
 * stands apart from that run.
 */
using Cashier.Common.Enums;
using Cashier.Infrastructure.Attr;
using System.ComponentModel.DataAnnotations;

namespace Cashier.Model
{
    public enum EnumLabelTemplateElement
    {
        /// <summary>
        /// FreeText has no LabelShowText attribute, so a reflection lookup of that attribute on
        /// this member returns null rather than a caption.
        /// </summary>
        FreeText = -1,
        [LabelShowText(Text = "店铺名")]
        StoreName = 0,
        [LabelShowText(Text = "生产日期")]
        ProduceDate = 1,
        [LabelShowText(Text = "品名")]
        Pname = 2,
        [LabelShowText(Text = "保质期")]
        LifeDate = 3,
        [LabelShowText(Text = "条码")]
        PBarCode = 4,
        [LabelShowText(Text = "货号")]
        BarCode = 5,
        [LabelShowText(Text = "产地")]
        Place = 6,
        [LabelShowText(Text = "单位")]
        Unit = 7,
        [LabelShowText(Text = "重量")]
        Weight = 8,
        [LabelShowText(Text = "包装日期")]
        PackageDate = 9,
        [LabelShowText(Text = "上传logo")]
        UploadLogo = 10,
        [LabelShowText(Text = "规格")]
        Spec = 11,
        [LabelShowText(Text = "零售价")]
        Price = 12,
        [LabelShowText(Text = "小计")]
        Amount = 13,
        [LabelShowText(Text = "会员价")]
        VipPrice = 14,
        [LabelShowText(Text = "上市日期")]
        LaunchDate = 15,
        /// <summary>
        /// The three custom slots take consecutive values 16, 17 and 18, so Custom2 is Custom1 + 1.
        /// </summary>
        [LabelShowText(Text = "自定义1")]
        Custom1 = 16,
        [LabelShowText(Text = "自定义2")]
        Custom2 = 17,
        [LabelShowText(Text = "自定义3")]
        Custom3 = 18,
        [LabelShowText(Text = "特价")]
        SpecialPrice = 19,
        [LabelShowText(Text = "特价时间")]
        SpecialTime = 20,
        [LabelShowText(Text = "供应商编码")]
        SupplierCode = 21,
        [LabelShowText(Text = "供应商名称")]
        SupplierName = 22,
        [LabelShowText(Text = "类别")]
        CategoryName = 23,
        [LabelShowText(Text = "品牌")]
        BrandName = 24,
        [LabelShowText(Text = "自编码")]
        OwnCoding = 25,
        [LabelShowText(Text = "进货规格")]
        PurchaseSpec = 26,
        [LabelShowText(Text = "要货客户")]
        ProductRequester = 27,
        [LabelShowText(Text = "要货数量")]
        RequestQuantity = 28,
        [LabelShowText(Text = "拣货数量")]
        PickedQuantity = 29,
        /// <summary>
        /// Quantity = 30 has the caption for quantity or weight, which is separate from Weight = 8
        /// and its weight-only caption.
        /// </summary>
        [LabelShowText(Text = "数量/重量")]
        Quantity = 30,
    }
}
