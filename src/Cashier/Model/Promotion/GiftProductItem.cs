/*
 * A promotion gift entry for the UI. It carries a label, gift count, rule index, selected count,
 * an untyped cart reference, a list of GiftProduct, and a child collection that lets entries nest.
 * It also holds a copy of product fields mapped to camelCase JSON keys. The class implements
 * INotifyPropertyChanged itself. Each setter returns when the value is unchanged and otherwise
 * raises a notification, so objects filled by JSON deserialization also notify for each field set.
 */
using Cashier.Infrastructure.Model;
using Cashier.Model.Product;
using Infrastructure.DTO.Product;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cashier.Model.Promotion
{
    public class GiftProductItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name is passed explicitly; with no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string text;

        public string Text
        {
            get { return text; }
            set
            {
                if (string.Equals(text, value, StringComparison.Ordinal)) return;
                text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// The gift count is held as text, so it is not checked as a number here.
        /// </summary>
        private string giftNum;

        public string GiftNum
        {
            get { return giftNum; }
            set
            {
                if (string.Equals(giftNum, value, StringComparison.Ordinal)) return;
                giftNum = value;
                OnPropertyChanged(nameof(GiftNum));
            }
        }

        /// <summary>
        /// List equality is by reference: replacing the list notifies, changing its contents does
        /// not.
        /// </summary>
        private List<GiftProduct> productInfo;

        public List<GiftProduct> ProductInfo
        {
            get { return productInfo; }
            set
            {
                if (object.Equals(productInfo, value)) return;
                productInfo = value;
                OnPropertyChanged(nameof(ProductInfo));
            }
        }

        private string ruleIndex;

        /// <summary>
        /// 规则序号
        /// </summary>
        public string RuleIndex
        {
            get { return ruleIndex; }
            set
            {
                if (string.Equals(ruleIndex, value, StringComparison.Ordinal)) return;
                ruleIndex = value;
                OnPropertyChanged(nameof(RuleIndex));
            }
        }
        private int selectedNum;

        public int SelectedNum
        {
            get { return selectedNum; }
            set
            {
                if (selectedNum == value) return;
                selectedNum = value;
                // SelectedNumStr has no setter and is derived, so this is the only way a bound
                // view learns it changed. For example, setting 3 makes it read "x3".
                OnPropertyChanged(nameof(SelectedNumStr));
                OnPropertyChanged(nameof(SelectedNum));
            }
        }

        /// <summary>
        /// 选取了多少个赠品；
        /// </summary>
        public string SelectedNumStr { get { return $"x{SelectedNum}"; } }

        /// <summary>
        /// Typed as object, so the equality check uses whatever Equals the stored runtime type
        /// provides.
        /// </summary>
        private object cartProductObject;

        /// <summary>
        /// 购物车对象
        /// </summary>
        public object CartProductObject
        {
            get { return cartProductObject; }
            set
            {
                if (object.Equals(cartProductObject, value)) return;
                cartProductObject = value;
                OnPropertyChanged(nameof(CartProductObject));
            }
        }

        /// <summary>
        /// Replacing the collection notifies Children, while adds and removes are reported by the
        /// ObservableCollection's own events.
        /// </summary>
        private ObservableCollection<GiftProductItem> children;

        /// <summary>
        /// 子对象
        /// </summary>
        public ObservableCollection<GiftProductItem> Children
        {
            get { return children; }
            set
            {
                if (object.Equals(children, value)) return;
                children = value;
                OnPropertyChanged(nameof(Children));
            }
        }

        #region ProductInfo Copy
        private long productId;

        [JsonProperty("productId")]
        public long ProductId
        {
            get { return productId; }
            set
            {
                if (productId == value) return;
                productId = value;
                OnPropertyChanged(nameof(ProductId));
            }
        }

        private long specId;

        [JsonProperty("specId")]
        public long SpecId
        {
            get { return specId; }
            set
            {
                if (specId == value) return;
                specId = value;
                OnPropertyChanged(nameof(SpecId));
            }
        }

        private string productName;

        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("productName")]
        public string ProductName
        {
            get { return productName; }
            set
            {
                if (string.Equals(productName, value, StringComparison.Ordinal)) return;
                productName = value;
                OnPropertyChanged(nameof(ProductName));
            }
        }

        private string shortName;

        /// <summary>
        /// 简称
        /// </summary>
        [JsonProperty("shortName")]
        public string ShortName
        {
            get { return shortName; }
            set
            {
                if (string.Equals(shortName, value, StringComparison.Ordinal)) return;
                shortName = value;
                OnPropertyChanged(nameof(ShortName));
            }
        }

        private string barCode;

        /// <summary>
        /// 条码
        /// </summary>
        [JsonProperty("barCode")]
        public string BarCode
        {
            get { return barCode; }
            set
            {
                if (string.Equals(barCode, value, StringComparison.Ordinal)) return;
                barCode = value;
                OnPropertyChanged(nameof(BarCode));
            }
        }

        private string mnemonicCode;

        /// <summary>
        /// 助记码
        /// </summary>
        [JsonProperty("mnemonicCode")]
        public string MnemonicCode
        {
            get { return mnemonicCode; }
            set
            {
                if (string.Equals(mnemonicCode, value, StringComparison.Ordinal)) return;
                mnemonicCode = value;
                OnPropertyChanged(nameof(MnemonicCode));
            }
        }

        private string unitName;

        [JsonProperty("unitName")]
        public string UnitName
        {
            get { return unitName; }
            set
            {
                if (string.Equals(unitName, value, StringComparison.Ordinal)) return;
                unitName = value;
                OnPropertyChanged(nameof(UnitName));
            }
        }

        private decimal salePrice;

        [JsonProperty("salePrice")]
        public decimal SalePrice
        {
            get { return salePrice; }
            set
            {
                // decimal.Equals compares numeric value, so 1.0m and 1.00m count as equal and the
                // scale is left unchanged.
                if (decimal.Equals(salePrice, value)) return;
                salePrice = value;
                OnPropertyChanged(nameof(SalePrice));
            }
        }

        private long categoryId;

        [JsonProperty("categoryId")]
        public long CategoryId
        {
            get { return categoryId; }
            set
            {
                if (categoryId == value) return;
                categoryId = value;
                OnPropertyChanged(nameof(CategoryId));
            }
        }

        private string image;

        [JsonProperty("image")]
        public string Image
        {
            get { return image; }
            set
            {
                if (string.Equals(image, value, StringComparison.Ordinal)) return;
                image = value;
                OnPropertyChanged(nameof(Image));
            }
        }

        /// <summary>
        /// Stock is held as a string, so it is stored exactly as received and not parsed here.
        /// </summary>
        private string stockQty;

        [JsonProperty("stockQty")]
        public string StockQty
        {
            get { return stockQty; }
            set
            {
                if (string.Equals(stockQty, value, StringComparison.Ordinal)) return;
                stockQty = value;
                OnPropertyChanged(nameof(StockQty));
            }
        }

        private int productType;

        [JsonProperty("productType")]
        public int ProductType
        {
            get { return productType; }
            set
            {
                if (productType == value) return;
                productType = value;
                OnPropertyChanged(nameof(ProductType));
            }
        }
        #endregion
    }
}
