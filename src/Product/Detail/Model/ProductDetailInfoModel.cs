/*
 * Holds bindable state for one product's detail screen: identity, image, barcodes, labels and
 * tags, related goods, and the switches and texts that decide which parts of the screen apply.
 * Every setter first compares the incoming value with the stored one and returns early on a match,
 * so notifications fire only on real changes. Notification goes through members inherited from
 * ProductBaseViewModel: RaisePropertyChanged in most setters and SetProperty in one. Collections
 * and nested objects start non-null, while the plain string fields start null.
 */
using Prism.Mvvm;
using Product.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Product.Detail.Model
{
    /// <summary>
    /// Each property pairs a private backing field with a guarded setter, so any change to a
    /// property has to keep the guard, the field assignment and the notified name in step.
    /// </summary>
    public class ProductDetailInfoModel : ProductBaseViewModel
    {
        private long id;
        public long Id
        {
            get => id;
            set
            {
                // Setting the same value is a no-op, so assigning 0 to a fresh instance leaves id
                // at 0 and raises nothing.
                if (id == value)
                {
                    return;
                }

                id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                // Ordinal comparison goes by raw characters, so a change in letter case alone
                // still counts as a change and notifies, while replacing null with null returns
                // early.
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        private string specId;
        public string SpecId
        {
            get { return specId; }
            set
            {
                if (string.Equals(specId, value, StringComparison.Ordinal))
                {
                    return;
                }

                specId = value;
                RaisePropertyChanged(nameof(SpecId));
            }
        }

        private string goodsBitmapImage;
        public string GoodsBitmapImage
        {
            get { return goodsBitmapImage; }
            set
            {
                if (string.Equals(goodsBitmapImage, value, StringComparison.Ordinal))
                {
                    return;
                }

                goodsBitmapImage = value;
                RaisePropertyChanged(nameof(GoodsBitmapImage));
            }
        }

        private List<string> codeString;
        public List<string> CodeString
        {
            get { return codeString; }
            set
            {
                // Equals on two List instances compares references, so adding to or removing from
                // the current list raises nothing; only assigning a different list object
                // notifies.
                if (Equals(codeString, value))
                {
                    return;
                }

                codeString = value;
                RaisePropertyChanged(nameof(CodeString));
            }
        }

        /// <summary>
        /// Starts as a new instance so bindings into its members have a non-null parent until
        /// something assigns null through the setter.
        /// </summary>
        private ProductDetailInfo productDetailInfo = new ProductDetailInfo();
        public ProductDetailInfo ProductDetailInfo
        {
            get { return productDetailInfo; }
            set
            {
                // Equality here follows whatever Equals ProductDetailInfo defines; if that
                // compares references only, edits made inside the current object raise no
                // notification for this property.
                if (Equals(productDetailInfo, value))
                {
                    return;
                }

                productDetailInfo = value;
                RaisePropertyChanged(nameof(ProductDetailInfo));
            }
        }

        private ProductInfo productInfo = new ProductInfo();
        public ProductInfo ProductInfo
        {
            get => productInfo;
            set
            {
                if (Equals(productInfo, value))
                {
                    return;
                }

                productInfo = value;
                RaisePropertyChanged(nameof(ProductInfo));
            }
        }

        /// <summary>
        /// Starts with a fixed text instead of null, so the bound shelf status shows a value before
        /// any load; assigning that same text later raises nothing.
        /// </summary>
        private string shelves = "上架";
        public string Shelves
        {
            get { return shelves; }
            set
            {
                if (string.Equals(shelves, value, StringComparison.Ordinal))
                {
                    return;
                }

                shelves = value;
                RaisePropertyChanged(nameof(Shelves));
            }
        }

        /// <summary>
        /// Label and tag lists start empty; in-place edits are reported by the ObservableCollection
        /// itself, while this setter only reports a swap to a different collection object.
        /// </summary>
        private ObservableCollection<ComboBoxInfo> labelList = new ObservableCollection<ComboBoxInfo>();
        public ObservableCollection<ComboBoxInfo> LabelList
        {
            get => labelList;
            set
            {
                if (Equals(labelList, value))
                {
                    return;
                }

                labelList = value;
                RaisePropertyChanged(nameof(LabelList));
            }
        }

        private ObservableCollection<ComboBoxInfo> tagList = new ObservableCollection<ComboBoxInfo>();
        public ObservableCollection<ComboBoxInfo> TagList
        {
            get => tagList;
            set
            {
                if (Equals(tagList, value))
                {
                    return;
                }

                tagList = value;
                RaisePropertyChanged(nameof(TagList));
            }
        }

        /// <summary>
        /// Holds the same ProductInfo type as the ProductInfo property, but nothing in this class
        /// links the list entries to that single instance.
        /// </summary>
        private ObservableCollection<ProductInfo> goodsList = new ObservableCollection<ProductInfo>();
        public ObservableCollection<ProductInfo> GoodsList
        {
            get => goodsList;
            set
            {
                if (Equals(goodsList, value))
                {
                    return;
                }

                goodsList = value;
                RaisePropertyChanged(nameof(GoodsList));
            }
        }

        private bool isShowViewCode;   // 是否显示多条码界面
        public bool IsShowViewCode
        {
            get => isShowViewCode;
            set
            {
                if (isShowViewCode == value)
                {
                    return;
                }

                isShowViewCode = value;
                RaisePropertyChanged(nameof(IsShowViewCode));
            }
        }

        private bool isWeightGoods;   // 是否称重商品
        public bool IsWeightGoods
        {
            get => isWeightGoods;
            set
            {
                if (isWeightGoods == value)
                {
                    return;
                }

                isWeightGoods = value;
                RaisePropertyChanged(nameof(IsWeightGoods));
            }
        }

        /// <summary>
        /// IsMultiBarcode and IsShowViewCode are independent fields; setting one never changes the
        /// other, so any coupling has to be done by the caller.
        /// </summary>
        private bool isMultiBarcode;
        public bool IsMultiBarcode
        {
            get => isMultiBarcode;
            set
            {
                if (isMultiBarcode == value)
                {
                    return;
                }
                
                isMultiBarcode = value;
                RaisePropertyChanged(nameof(IsMultiBarcode));
            }
        }

        private bool isCombinationProduct;
        public bool IsCombinationProduct
        {
            get => isCombinationProduct;
            set
            {
                // The early return stays even though the value then goes through inherited
                // SetProperty rather than the direct assign-and-raise used elsewhere, so this
                // property depends on that base method both storing the value and notifying.
                if (isCombinationProduct == value)
                {
                    return;
                }
                SetProperty(ref isCombinationProduct, value);
            }
        }

        private bool isStandardProduct;
        public bool IsStandardProduct
        {
            get => isStandardProduct;
            set
            {
                if (isStandardProduct == value)
                {
                    return;
                }

                isStandardProduct = value;
                RaisePropertyChanged(nameof(IsStandardProduct));
            }
        }

        /// <summary>
        /// Kept apart from the CodeString list; no member here splits or joins one into the other,
        /// so callers must update both to keep them consistent.
        /// </summary>
        private string barCodes;
        public string BarCodes
        {
            get { return barCodes; }
            set
            {
                if (string.Equals(barCodes, value, StringComparison.Ordinal))
                {
                    return;
                }

                barCodes = value;
                RaisePropertyChanged(nameof(BarCodes));
            }
        }

        /// <summary>
        /// BatchFlagStr and ExpireStr are texts separate from the IsOpenBatchFlag and IsOpenExpire
        /// switches; turning a switch off leaves its text untouched.
        /// </summary>
        private string batchFlagStr;
        public string BatchFlagStr
        {
            get => batchFlagStr;
            set
            {
                if (string.Equals(batchFlagStr, value, StringComparison.Ordinal))
                {
                    return;
                }

                batchFlagStr = value;
                RaisePropertyChanged(nameof(BatchFlagStr));
            }
        }

        private string expireStr;
        public string ExpireStr
        {
            get => expireStr;
            set
            {
                if (string.Equals(expireStr, value, StringComparison.Ordinal))
                {
                    return;
                }

                expireStr = value;
                RaisePropertyChanged(nameof(ExpireStr));
            }
        }

        private bool isOpenProfitRate;  // 开启利润率
        public bool IsOpenProfitRate
        {
            get => isOpenProfitRate;
            set
            {
                if (isOpenProfitRate == value)
                {
                    return;
                }

                isOpenProfitRate = value;
                RaisePropertyChanged(nameof(IsOpenProfitRate));
            }
        }

        private bool isOpenBatchFlag;
        public bool IsOpenBatchFlag
        {
            get => isOpenBatchFlag;
            set
            {
                if (isOpenBatchFlag == value)
                {
                    return;
                }

                isOpenBatchFlag = value;
                RaisePropertyChanged(nameof(IsOpenBatchFlag));
            }
        }

        private bool isOpenExpire;
        public bool IsOpenExpire
        {
            get => isOpenExpire;
            set
            {
                if (isOpenExpire == value)
                {
                    return;
                }

                isOpenExpire = value;
                RaisePropertyChanged(nameof(IsOpenExpire));
            }
        }

        /// <summary>
        /// Thickness is a struct compared with ==, which checks all four sides, so reassigning
        /// (0,0,0,0) raises nothing while changing any one side notifies.
        /// </summary>
        private Thickness row2Margin = new Thickness(0, 0, 0, 0);
        public Thickness Row2Margin
        {
            get => row2Margin;
            set
            {
                if (row2Margin == value)
                {
                    return;
                }

                row2Margin = value;
                RaisePropertyChanged(nameof(Row2Margin));
            }
        }
        /// <summary>
        /// Unlike the other flags this starts true; assigning true to a fresh instance is a no-op
        /// and only false raises a change.
        /// </summary>
        private bool overSellFlag = true;  // 默认超卖，当为false时库存不足不能出售
        public bool OverSellFlag
        {
            get { return overSellFlag; }
            set
            {
                if (overSellFlag == value)
                {
                    return;
                }

                overSellFlag = value;
                RaisePropertyChanged(nameof(OverSellFlag));
            }
        }

    }
}
