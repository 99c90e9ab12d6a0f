/*
 * Display model of a product that extends TaxInfoDto with catalogue fields such as category,
 * barcode, brand, origin, price, specification, unit, several name variants and an image, plus a
 * Border flag. Because it already derives from TaxInfoDto, it implements INotifyPropertyChanged
 * itself rather than through BindableBase. Every setter skips an equal value and otherwise stores
 * the field and raises PropertyChanged with its own name. The event is backed by an explicit
 * delegate field marked NonSerialized.
 */
using Infrastructure.DTO.Product;
using System;
using System.ComponentModel;

namespace Product.Model
{
    /// <summary>
    /// 云端商品
    /// </summary>
    public class CloudProductModel : TaxInfoDto, INotifyPropertyChanged
    {
        /// <summary>
        /// String comparisons in these setters are ordinal, so a change of letter case alone still
        /// counts as a change and notifies.
        /// </summary>
        private string category;
        /// <summary>
        /// 商品分类
        /// </summary>
        public string Category
        {
            get => category;
            set
            {
                if (string.Equals(category, value, StringComparison.Ordinal))
                {
                    return;
                }

                category = value;

                OnPropertyChanged(nameof(Category));
            }
        }

        /// <summary>
        /// Barcode here is stored as given, with none of the trimming or filtering that
        /// BarCodeModel applies.
        /// </summary>
        private string barcode;
        /// <summary>
        /// 商品条码
        /// </summary>
        public string Barcode
        {
            get => barcode;
            set
            {
                if (string.Equals(barcode, value, StringComparison.Ordinal))
                {
                    return;
                }

                barcode = value;

                OnPropertyChanged(nameof(Barcode));
            }
        }

        /// <summary>
        /// Nullable ids compare with lifted equality: null to null is no change, null to a value is
        /// a change.
        /// </summary>
        private long? brandId;
        /// <summary>
        /// 商品品牌ID
        /// </summary>
        public long? BrandId
        {
            get => brandId;
            set
            {
                if (brandId == value)
                {
                    return;
                }

                brandId = value;

                OnPropertyChanged(nameof(BrandId));
            }
        }

        private string brandName;
        /// <summary>
        /// 商品品牌
        /// </summary>
        public string BrandName
        {
            get => brandName;
            set
            {
                if (string.Equals(brandName, value, StringComparison.Ordinal))
                {
                    return;
                }

                brandName = value;

                OnPropertyChanged(nameof(BrandName));
            }
        }

        private string madeIn;
        /// <summary>
        /// 商品产地
        /// </summary>
        public string MadeIn
        {
            get => madeIn;
            set
            {
                if (string.Equals(madeIn, value, StringComparison.Ordinal))
                {
                    return;
                }

                madeIn = value;

                OnPropertyChanged(nameof(MadeIn));
            }
        }

        /// <summary>
        /// Price is kept as text, so formatting and parsing are up to the caller.
        /// </summary>
        private string price;
        /// <summary>
        /// 零售价
        /// </summary>
        public string Price
        {
            get => price;
            set
            {
                if (string.Equals(price, value, StringComparison.Ordinal))
                {
                    return;
                }

                price = value;

                OnPropertyChanged(nameof(Price));
            }
        }

        private string spec;
        /// <summary>
        /// 商品规格
        /// </summary>
        public string Spec
        {
            get => spec;
            set
            {
                if (string.Equals(spec, value, StringComparison.Ordinal))
                {
                    return;
                }

                spec = value;

                OnPropertyChanged(nameof(Spec));
            }
        }

        /// <summary>
        /// Like BrandId and BrandName, the unit id and UnitName are independent fields; setting one
        /// does not update the other.
        /// </summary>
        private long? unitId;
        /// <summary>
        /// 商品单位ID
        /// </summary>
        public long? UnitId
        {
            get => unitId;
            set
            {
                if (unitId == value)
                {
                    return;
                }

                unitId = value;

                OnPropertyChanged(nameof(UnitId));
            }
        }

        private string unitName;
        /// <summary>
        /// 商品单位
        /// </summary>
        public string UnitName
        {
            get => unitName;
            set
            {
                if (string.Equals(unitName, value, StringComparison.Ordinal))
                {
                    return;
                }

                unitName = value;

                OnPropertyChanged(nameof(UnitName));
            }
        }

        private string name;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;

                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// FirstName, MidName and LastName hold the short name, alias and label given in their
        /// summaries, not parts of a personal name.
        /// </summary>
        private string firstName;
        /// <summary>
        /// 商品简称
        /// </summary>
        public string FirstName
        {
            get => firstName;
            set
            {
                if (string.Equals(firstName, value, StringComparison.Ordinal))
                {
                    return;
                }

                firstName = value;

                OnPropertyChanged(nameof(FirstName));
            }
        }

        private string midName;
        /// <summary>
        /// 商品别称
        /// </summary>
        public string MidName
        {
            get => midName;
            set
            {
                if (string.Equals(midName, value, StringComparison.Ordinal))
                {
                    return;
                }

                midName = value;

                OnPropertyChanged(nameof(MidName));
            }
        }

        private string lastName;
        /// <summary>
        /// 商品标注
        /// </summary>
        public string LastName
        {
            get => lastName;
            set
            {
                if (string.Equals(lastName, value, StringComparison.Ordinal))
                {
                    return;
                }

                lastName = value;

                OnPropertyChanged(nameof(LastName));
            }
        }

        /// <summary>
        /// Holds the image as a string, not a loaded bitmap.
        /// </summary>
        private string goodsBitmapImage;
        /// <summary>
        /// 商品图片
        /// </summary>
        public string GoodsBitmapImage
        {
            get => goodsBitmapImage;
            set
            {
                if (string.Equals(goodsBitmapImage, value, StringComparison.Ordinal))
                {
                    return;
                }

                goodsBitmapImage = value;

                OnPropertyChanged(nameof(GoodsBitmapImage));
            }
        }

        /// <summary>
        /// Display flag that is only stored and notified here.
        /// </summary>
        private bool border;
        public bool Border
        {
            get => border;
            set
            {
                if (border == value)
                {
                    return;
                }

                border = value;
                OnPropertyChanged(nameof(Border));
            }
        }

        /// <summary>
        /// Marked NonSerialized so that, when the object is binary-serialized, subscribed handlers
        /// and the objects they reference are not written with it; the add and remove accessors
        /// below work on this field.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Delegate combine and remove; with no subscribers the field stays null.
            add => propertyChanged += value;
            remove => propertyChanged -= value;
        }

        /// <summary>
        /// Protected so derived types can raise notifications for their own properties.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // Null-conditional call, so raising with no subscribers does nothing; handlers run
            // synchronously on the calling thread.
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
