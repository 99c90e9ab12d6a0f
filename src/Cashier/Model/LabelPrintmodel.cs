/*
 * Holds the product data printed on one label as bindable properties: name, prices, dates, spec,
 * barcode, weighing mode, category and a block of wholesale fields. Most setters go through the
 * inherited SetAndNotifyWhenChanged. The print count is handled differently. It is stored as text
 * so that input can be assigned as a string, and PrintCount is derived from that text on every
 * read. Each real change to it also fires the static printCountChangedAction, which all instances
 * share.
 */
using System;
using Infrastructure.Enums;
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    //参考电子秤打价机 原项目文件中的LabelModel.cs文件
    public class LabelPrintmodel : BaseModel
    {
        /// <summary>
        /// Static, so one delegate serves every label; a change on any instance invokes it with no
        /// argument saying which label changed, and assigning with = replaces any handler already
        /// set.
        /// </summary>
        public static Action printCountChangedAction;
        //商品名称
        private string _name;
        public string name { get => _name; set => SetAndNotifyWhenChanged(ref _name, value); }

        /// <summary>
        /// 打印张数
        /// </summary>
        public int PrintCount => PrintCountString.ToInt();

        /// <summary>
        /// 打印张数的字符串方便异步赋值
        /// </summary>
        private string _printCountString = "1";
        /// <summary>
        /// 打印张数的字符串方便异步赋值
        /// </summary>
        public string PrintCountString
        {
            // Defaults to "1", so a new label prints one copy. PrintCount has no backing field and
            // is parsed from this text with ToInt on each read, so the two can never disagree.
            get => _printCountString; set
            {
                // Returning early on equal text means that assigning the same value again raises
                // no notifications and does not invoke printCountChangedAction.
                if (_printCountString == value)
                {
                    return;
                }

                _printCountString = value;

                // PrintCount is computed, so nothing else raises its change notification; it must
                // be raised here whenever the text changes.
                RaisePropertyChanged(nameof(this.PrintCount));
                RaisePropertyChanged(nameof(this.PrintCountString));

                // Invoked after both notifications, so a handler that reads PrintCount sees the
                // new value; the null-conditional call means that having no handler is fine.
                printCountChangedAction?.Invoke();
            }
        }

        private decimal _price;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get => _price; set => SetAndNotifyWhenChanged(ref _price, value); }

        //会员价格
        private decimal? _vipPrice;
        /// <summary>
        /// Nullable, unlike Price and SpecialPrice, so null can stand for no member price while 0
        /// remains a real price.
        /// </summary>
        public decimal? VipPrice { get => _vipPrice; set => SetAndNotifyWhenChanged(ref _vipPrice, value); }
        //促销价格
        private decimal _specialPrice;
        public decimal SpecialPrice { get => _specialPrice; set => SetAndNotifyWhenChanged(ref _specialPrice, value); }
        //促销时间
        private string _specialTime;
        /// <summary>
        /// The promotion time and the date fields below are kept as plain strings; nothing in this
        /// class parses or checks their format.
        /// </summary>
        public string SpecialTime { get => _specialTime; set => SetAndNotifyWhenChanged(ref _specialTime, value); }


        /// <summary>
        /// 上架日期
        /// </summary>
        //上架日期
        private string _launchDate;
        public string LaunchDate { get => _launchDate; set => SetAndNotifyWhenChanged(ref _launchDate, value); }

        /// <summary>
        /// 规格
        /// </summary>
        //规格
        private string _spec;
        public string Spec { get => _spec; set => SetAndNotifyWhenChanged(ref _spec, value); }

        /// <summary>
        /// 单位名称
        /// </summary>
        //单位
        private string _unit;
        public string Unit { get => _unit; set => SetAndNotifyWhenChanged(ref _unit, value); }

        /// <summary>
        /// 产地
        /// </summary>
        //产地
        private string _place;
        public string Place { get => _place; set => SetAndNotifyWhenChanged(ref _place, value); }
        /// <summary>
        /// 8位商品611类编码 电子秤商品编码
        /// </summary>
        //条码
        private string _pBarCode;
        /// <summary>
        /// Despite the 8-digit description, nothing here checks the length or content of the code.
        /// </summary>
        public string PBarCode { get => _pBarCode; set => SetAndNotifyWhenChanged(ref _pBarCode, value); }
        /// <summary>
        /// 保质期
        /// </summary>
        //保质期
        private string _lifeDate;
        public string LifeDate { get => _lifeDate; set => SetAndNotifyWhenChanged(ref _lifeDate, value); }

        /// <summary>
        /// 生产日期
        /// </summary>
        //生产日期
        private string _produceDate;
        public string ProduceDate { get => _produceDate; set => SetAndNotifyWhenChanged(ref _produceDate, value); }

        /// <summary>
        /// 规格ID
        /// </summary>
        //规格Id
        private long _specId;
        public long SpecId { get => _specId; set => SetAndNotifyWhenChanged(ref _specId, value); }

        /// <summary>
        /// 重量文本
        /// </summary>

        //重量文本
        private string _weightText;
        public string WeightText { get => _weightText; set => SetAndNotifyWhenChanged(ref _weightText, value); }

        /// <summary>
        /// 金额
        /// </summary>
        //金额
        private decimal _amount;
        public decimal Amount { get => _amount; set => SetAndNotifyWhenChanged(ref _amount, value); }

        /// <summary>
        /// 包装日期
        /// </summary>
        //包装日期
        private string _packageDate;
        public string PackageDate { get => _packageDate; set => SetAndNotifyWhenChanged(ref _packageDate, value); }

        /// <summary>
        /// Per its description this holds three category levels joined by commas, for example
        /// "Food,Drinks,Tea".
        /// </summary>
        private string _CategoryPath;
        /// <summary>
        /// 商品分类全路径名 三级的分类逗号拼接
        /// </summary>
        public string CategoryPath { get => _CategoryPath; set => SetAndNotifyWhenChanged(ref _CategoryPath, value); }

        private long _CategoryId;
        /// <summary>
        /// 分类ID
        /// </summary>
        public long CategoryId { get => _CategoryId; set => SetAndNotifyWhenChanged(ref _CategoryId, value); }

        private string _CategoryName;
        /// <summary>
        /// 分分类名称
        /// </summary>
        public string CategoryName { get => _CategoryName; set => SetAndNotifyWhenChanged(ref _CategoryName, value); }


        /// <summary>
        /// The global:: prefix is needed because, inside namespace Cashier.Model, the name
        /// Infrastructure would resolve to Cashier.Infrastructure before it reached the root
        /// Infrastructure namespace.
        /// </summary>
        private global::Infrastructure.Enums.ProductWeightWay _weightWay;
        /// <summary>
        /// 商品计价方式 称重方式 称重的分为称重称  计件称  去皮称
        /// </summary>
        public global::Infrastructure.Enums.ProductWeightWay weightWay { get => _weightWay; set => SetAndNotifyWhenChanged(ref _weightWay, value); }
        #region 批发标签

        /// <summary>
        /// The fields in this wholesale region use the same notifying pattern; nothing in this
        /// class ties them to a particular label type.
        /// </summary>
        private string _BrandName;

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName { get => _BrandName; set => SetAndNotifyWhenChanged(ref _BrandName, value); }

        private string _SupplierCode;

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string SupplierCode { get => _SupplierCode; set => SetAndNotifyWhenChanged(ref _SupplierCode, value); }

        private string _SupplierName;

        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName { get => _SupplierName; set => SetAndNotifyWhenChanged(ref _SupplierName, value); }

        private string _OwnCoding;

        /// <summary>
        /// 自编码
        /// </summary>
        public string OwnCoding { get => _OwnCoding; set => SetAndNotifyWhenChanged(ref _OwnCoding, value); }

        /// <summary>
        /// Stored as a decimal, unlike the string Spec, so it holds a numeric purchase pack size.
        /// </summary>
        private decimal _PurchaseSpec;

        /// <summary>
        /// 采购规格
        /// </summary>
        public decimal PurchaseSpec { get => _PurchaseSpec; set => SetAndNotifyWhenChanged(ref _PurchaseSpec, value); }

        private string _RequesterName;

        /// <summary>
        /// 申请人名称
        /// </summary>
        public string RequesterName { get => _RequesterName; set => SetAndNotifyWhenChanged(ref _RequesterName, value); }

        /// <summary>
        /// The quantities are decimals, so a fractional amount such as 2.5 is kept exactly.
        /// </summary>
        private decimal _RequestQuantity;

        /// <summary>
        /// 申请数量
        /// </summary>
        public decimal RequestQuantity { get => _RequestQuantity; set => SetAndNotifyWhenChanged(ref _RequestQuantity, value); }

        private decimal _PickingQuantity;

        /// <summary>
        /// 拣货数量
        /// </summary>
        public decimal PickingQuantity { get => _PickingQuantity; set => SetAndNotifyWhenChanged(ref _PickingQuantity, value); }

        private decimal _Quantity;

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get => _Quantity; set => SetAndNotifyWhenChanged(ref _Quantity, value); }


        #endregion

    }
}
