/*
 * Bindable view model for one product line of a store order, holding prices, quantity, product
 * identity, refund settings, order-level discount subtotals, child products, discount display rows
 * and group-buy voucher display. Setters follow one pattern: return early when the new value
 * equals the stored one, then either call Prism's SetProperty or assign the field and call
 * RaisePropertyChanged, which takes the calling property's name; both raise PropertyChanged for
 * that property. Two values are computed rather than stored: InvStatusText follows InvStatus and
 * IsShowChildProduct follows ChildProductInfoList, and their setters raise the extra notification
 * so bound views refresh.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Order.Main.Models.Http.Response;
using Prism.Mvvm;
using Shared.Language.Helper;
using System.Linq;
using System.Resources;
using Infrastructure.DTO.Promotion;

namespace Order.Main.Models.StoreOrder
{
    /// <summary>
    /// 门店订单商品明细
    /// </summary>
    public class OrderProductDetail : BindableBase
    {
        /// <summary>
        /// 退款类型：1、仅退款 2、退货退款 3、商品明细退款
        /// </summary>
        private int discountType;

        /// <summary>
        /// true仅退款，false退货退款
        /// </summary>
        private int invStatus;

        /// <summary>
        /// 商品实付金额
        /// </summary>
        private decimal prodPaidAmt;

        /// <summary>
        /// 商品原价
        /// </summary>
        private decimal prodPrice;

        /// <summary>
        /// 商品实际销售单价（规格单价 + 促销活动金额 - 优惠金额）
        /// </summary>
        private decimal prodUnitAmt;

        /// <summary>
        /// 商品图片地址
        /// </summary>
        private string productImgUrl;

        /// <summary>
        /// 商品名称
        /// </summary>
        private string productName;

        /// <summary>
        /// 商品类型：0-标品
        /// </summary>
        private int productType;

        /// <summary>
        /// 商品销售数量
        /// </summary>
        private decimal saleQuantity;

        /// <summary>
        /// 销售单位（份，KG）
        /// </summary>
        private string unitName;

        /// <summary>
        /// 会员价
        /// </summary>
        private decimal? vipPrice;

        /// <summary>
        /// 称重方式
        /// </summary>
        private int weightWay;

        /// <summary>
        /// 商品编码
        /// </summary>
        private string productSaleNo;

        /// <summary>
        /// 商品Id
        /// </summary>
        private string productId;

        /// <summary>
        /// 门店订单商品编码
        /// </summary>
        private string orderProductNo;

        /// <summary>
        /// 规格ID
        /// </summary>
        private string specId;

        /// <summary>
        /// 商品小计
        /// </summary>
        private decimal prodSubtotalAmt;
        /// <summary>
        /// Null until assigned, which makes IsShowChildProduct false.
        /// </summary>
        private List<ChildProductInfo> childProductInfoList;

        /// <summary>
        /// The backing fields from here on are exposed through properties that assign directly and
        /// call RaisePropertyChanged instead of SetProperty; the notified name is the property's,
        /// such as verifyNo or prodOrderAmt, not the field's.
        /// </summary>
        private string _verifyNo;
        private int _productTag;
        private decimal _prodOrderDiscAmt;
        private decimal _prodOrderAmt;
        private decimal _originalSubtotalAmt;
        private decimal _prodsubtotalDiscAmt;
        private decimal _prodSalesAmt;
        /// <summary>
        /// Starts as an empty list, so bindings see no discount rows rather than null until another
        /// list is assigned.
        /// </summary>
        private List<DiscountShowItem> discountShowList = new List<DiscountShowItem>();
        /// <summary>
        /// A display flag set by callers; nothing here derives it from originalSubtotalAmt or the
        /// other subtotals.
        /// </summary>
        private bool isShowOriginalSubtotalAmt;
        private int productSaleType;
        private string groupVoucherImg;
        /// <summary>
        /// Also set by callers; assigning GroupVoucherImg does not change it.
        /// </summary>
        private bool isShowGroupVoucherImg;

        /// <summary>
        /// 退款类型：1、仅退款 2、退货退款 3、商品明细退款
        /// </summary>
        public int DiscountType
        {
            get => discountType;
            set
            {
                // Equal values return here, so no PropertyChanged is raised and any bound view
                // keeps its current state.
                if (discountType == value) return;
                SetProperty(ref discountType, value);
            }
        }

        /// <summary>
        /// true仅退款，false退货退款
        /// </summary>
        public int InvStatus
        {
            get => invStatus;
            set
            {
                if (invStatus == value) return;
                SetProperty(ref invStatus, value);
                // InvStatusText is computed from InvStatus and has no setter, so it is notified
                // here; without this line a bound label would keep showing the old refund text. It
                // fires only after a real change because of the early return above.
                RaisePropertyChanged(nameof(InvStatusText));
            }
        }

        /// <summary>
        /// 商品实付金额
        /// </summary>
        public decimal ProdPaidAmt
        {
            get => prodPaidAmt;
            set
            {
                // Decimal == ignores trailing zeros: with 12.5 stored, assigning 12.50 returns
                // here and the stored value keeps one decimal place, which matters if a view
                // formats the raw value.
                if (prodPaidAmt == value) return;
                SetProperty(ref prodPaidAmt, value);
            }
        }

        /// <summary>
        /// 商品原价
        /// </summary>
        public decimal ProdPrice
        {
            get => prodPrice;
            set
            {
                if (prodPrice == value) return;
                SetProperty(ref prodPrice, value);
            }
        }

        /// <summary>
        /// 商品实际销售单价（规格单价 + 促销活动金额 - 优惠金额）
        /// </summary>
        public decimal ProdUnitAmt
        {
            get => prodUnitAmt;
            set
            {
                if (prodUnitAmt == value) return;
                SetProperty(ref prodUnitAmt, value);
            }
        }

        /// <summary>
        /// 商品图片地址
        /// </summary>
        public string ProductImgUrl
        {
            get => productImgUrl;
            set
            {
                if (productImgUrl == value) return;
                SetProperty(ref productImgUrl, value);
            }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get => productName;
            set
            {
                if (productName == value) return;
                SetProperty(ref productName, value);
            }
        }

        /// <summary>
        /// 商品类型：0-标品
        /// </summary>
        public int ProductType
        {
            get => productType;
            set
            {
                // Only 0 is named in the summary; any other value is stored without a check.
                if (productType == value) return;
                SetProperty(ref productType, value);
            }
        }

        /// <summary>
        /// 商品销售数量
        /// </summary>
        public decimal SaleQuantity
        {
            get => saleQuantity;
            set
            {
                if (saleQuantity == value) return;
                // Decimal, so fractional quantities such as 0.35 are stored as given; equality
                // uses the same scale-insensitive comparison as the amounts.
                SetProperty(ref saleQuantity, value);
            }
        }

        /// <summary>
        /// 销售单位（份，kg）
        /// </summary>
        public string UnitName
        {
            get => unitName;
            set
            {
                if (unitName == value) return;
                SetProperty(ref unitName, value);
            }
        }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? VipPrice
        {
            get => vipPrice;
            set
            {
                // Lifted comparison on decimal?: null == null returns early, but null to 0, or 0
                // to null, counts as a change and notifies.
                if (vipPrice == value) return;
                SetProperty(ref vipPrice, value);
            }
        }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int WeightWay
        {
            get => weightWay;
            set
            {
                if (weightWay == value) return;
                SetProperty(ref weightWay, value);
            }
        }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string ProductSaleNo
        {
            get => productSaleNo;
            set
            {
                if (productSaleNo == value) return;
                SetProperty(ref productSaleNo, value);
            }
        }

        /// <summary>
        /// 商品Id
        /// </summary>
        public string ProductId
        {
            get => productId;
            set
            {
                // Strings compare by value with ordinal ==, so a different instance holding the
                // same text raises nothing.
                if (productId == value) return;
                SetProperty(ref productId, value);
            }
        }

        /// <summary>
        /// 门店订单商品编码
        /// </summary>
        public string OrderProductNo
        {
            get => orderProductNo;
            set
            {
                if (orderProductNo == value) return;
                SetProperty(ref orderProductNo, value);
            }
        }

        /// <summary>
        /// 规格ID
        /// </summary>
        public string SpecId
        {
            get => specId;
            set
            {
                if (specId == value) return;
                SetProperty(ref specId, value);
            }
        }

        /// <summary>
        /// 商品小计
        /// </summary>
        public decimal ProdSubtotalAmt
        {
            get => prodSubtotalAmt;
            set
            {
                if (prodSubtotalAmt == value) return;
                // Not recomputed from ProdUnitAmt and SaleQuantity; for example 2 units at 6.50
                // leave this at whatever the caller assigns, not automatically at 13.00.
                SetProperty(ref prodSubtotalAmt, value);
            }
        }

        /// <summary>
        /// 子商品信息
        /// </summary>
        public List<ChildProductInfo> ChildProductInfoList
        {
            get => childProductInfoList;
            set
            {
                // Reference equality: only assigning a different list instance gets past this
                // check; adding items to the current list raises neither this property nor
                // IsShowChildProduct.
                if (Equals(childProductInfoList, value)) return;
                SetProperty(ref childProductInfoList, value);
                // IsShowChildProduct reads this list, so it must be re-raised whenever the list
                // reference changes; for example, assigning an empty list after null notifies,
                // while IsShowChildProduct stays false.
                RaisePropertyChanged(nameof(IsShowChildProduct));
            }
        }

        /// <summary>
        /// 核销码
        /// </summary>
        public string verifyNo
        {
            get => _verifyNo;
            set
            {
                if (_verifyNo == value) return;
                _verifyNo = value;
                // With no argument, RaisePropertyChanged uses the caller's member name, here
                // verifyNo.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 1套餐主产品 2 套餐子产品 3 第三方套餐产品 4 第三方套餐子产品
        /// </summary>
        public int productTag
        {
            get => _productTag;
            set
            {
                // Stored as given; no member of this class reads it or checks it against the codes
                // listed in the summary.
                if (_productTag == value) return;
                _productTag = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 商品优惠后小计
        /// </summary>
        public decimal prodOrderDiscAmt
        {
            // The five order-level amounts from here on are independent fields: none is computed
            // from another or from ProdSubtotalAmt, so callers must assign them consistently.
            get => _prodOrderDiscAmt;
            set
            {
                if (_prodOrderDiscAmt == value) return;
                _prodOrderDiscAmt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 商品实展后小计
        /// </summary>
        public decimal prodOrderAmt
        {
            get => _prodOrderAmt;
            set
            {
                if (_prodOrderAmt == value) return;
                _prodOrderAmt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 订单优惠前小计
        /// </summary>
        public decimal originalSubtotalAmt
        {
            get => _originalSubtotalAmt;
            set
            {
                if (_originalSubtotalAmt == value) return;
                _originalSubtotalAmt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 订单优惠subtotalDiscAmt
        /// </summary>
        public decimal prodsubtotalDiscAmt
        {
            get => _prodsubtotalDiscAmt;
            set
            {
                if (_prodsubtotalDiscAmt == value) return;
                _prodsubtotalDiscAmt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 订单实展后小计
        /// </summary>
        public decimal prodSalesAmt
        {
            get => _prodSalesAmt;
            set
            {
                if (_prodSalesAmt == value) return;
                _prodSalesAmt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示原价
        /// </summary>
        public bool IsShowOriginalSubtotalAmt
        {
            get => isShowOriginalSubtotalAmt;
            set
            {
                if (isShowOriginalSubtotalAmt == value) return;
                isShowOriginalSubtotalAmt = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Computed on every read: any nonzero InvStatus, such as 1 or 2, yields the refund-only
        /// text, and only 0 yields the return-and-restock text.
        /// </summary>
        public string InvStatusText
        {
            get
            {
                return InvStatus != 0 ? "仅退款" : "退货退款(商品退回入库)";
            }
        }

        /// <summary>
        /// 优惠信息
        /// </summary>
        public List<DiscountShowItem> DiscountShowList
        {
            get => discountShowList;
            set
            {
                // Reference check as for ChildProductInfoList; changing the current list in place
                // raises nothing.
                if (Equals(discountShowList, value)) return;
                // Null can be assigned here, so a binding may then see null instead of the initial
                // empty list.
                discountShowList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 产品售卖类型：1拆单商品，2不拆单商品
        /// </summary>
        public int ProductSaleType
        {
            get => productSaleType;
            set
            {
                if (productSaleType == value) return;
                // Stored without a check that it is 1 or 2 as the summary lists.
                productSaleType = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示子产品
        /// </summary>
        public bool IsShowChildProduct
        {
            // Has no setter and is raised only from ChildProductInfoList's setter; null gives
            // false, an empty list also gives false, and one or more items give true.
            get => ChildProductInfoList != null && ChildProductInfoList.Any();
        }

        /// <summary>
        /// 团购券图片
        /// </summary>
        public string GroupVoucherImg
        {
            get => groupVoucherImg;
            set
            {
                if (groupVoucherImg == value) return;
                groupVoucherImg = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示团购券图片
        /// </summary>
        public bool IsShowGroupVoucherImg
        {
            get => isShowGroupVoucherImg;
            set
            {
                if (isShowGroupVoucherImg == value) return;
                // Assigned directly and notified by hand, with the same effect as the SetProperty
                // setters above.
                isShowGroupVoucherImg = value;
                RaisePropertyChanged();
            }
        }
    }
}
