/*
 * Holds one master item together with its slave items as a bindable object built on Prism's
 * BindableBase. It carries the master fields, a slave spec string, two slave counts, the slave
 * list and a selection flag. Every setter compares the incoming value with its backing field and
 * returns early when they match, so PropertyChanged fires only on a real change and re-assigning
 * the same value is silent. Clone makes a memberwise copy and then gives the copy its own
 * SlaveProductList, so adding or removing slaves on one object leaves the other alone. The counts
 * and the list are set separately, and nothing here keeps them in step.
 */
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Product.Model.Pack
{
    /// <summary>
    /// Implements ICloneable, whose Clone returns object, so callers must cast the result back to
    /// MultiSpecProductInfo before using its properties.
    /// </summary>
    public class MultiSpecProductInfo : BindableBase, ICloneable
    {
        private bool isSelected;
        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                // SetProperty stores the value and raises PropertyChanged under the caller's
                // member name, IsSelected; the check above has already filtered out unchanged
                // values, so this line runs only on a change.
                SetProperty(ref isSelected, value);
            }
        }

        private long id;
        /// <summary>
        /// 组合的ID
        /// </summary>
        public long Id
        {
            get { return id; }
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                // nameof ties the reported name to the property, so renaming Id also renames the
                // notification instead of leaving bindings listening for an old string.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.Id)));
            }
        }

        private decimal masterNum;
        /// <summary>
        /// 组合数量
        /// </summary>
        public decimal MasterNum
        {
            get { return masterNum; }
            set
            {
                // decimal.Equals compares numeric value, not scale: going from 1.0 to 1.00 counts
                // as equal, so no event is raised and the field keeps 1.0 with its original scale.
                if (decimal.Equals(masterNum, value))
                {
                    return;
                }

                masterNum = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterNum)));
            }
        }

        private long masterId;
        /// <summary>
        /// 组合品ID
        /// </summary>
        public long MasterId
        {
            get { return masterId; }
            set
            {
                if (masterId == value)
                {
                    return;
                }

                masterId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterId)));
            }
        }

        private long masterSpecId;
        /// <summary>
        /// 主品SPEC编号 
        /// </summary>
        public long MasterSpecId
        {
            get { return masterSpecId; }
            set
            {
                if (masterSpecId == value)
                {
                    return;
                }

                masterSpecId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterSpecId)));
            }
        }

        private string masterName;
        /// <summary>
        /// 主品商品名称
        /// </summary>
        public string MasterName
        {
            get { return masterName; }
            set
            {
                // Ordinal comparison is exact and case-sensitive: "abc" to "ABC" notifies, null to
                // null is skipped, and null to an empty string notifies because the two are not
                // equal.
                if (string.Equals(masterName, value, StringComparison.Ordinal))
                {
                    return;
                }

                masterName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterName)));
            }
        }

        private string masterBarCode;
        /// <summary>
        /// 系统条码
        /// </summary>
        public string MasterBarCode
        {
            get { return masterBarCode; }
            set
            {
                if (string.Equals(masterBarCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                masterBarCode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterBarCode)));
            }
        }

        private decimal masterSalePrice;
        /// <summary>
        /// 主品零售价
        /// </summary>
        public decimal MasterSalePrice
        {
            get { return masterSalePrice; }
            set
            {
                if (decimal.Equals(masterSalePrice, value))
                {
                    return;
                }

                masterSalePrice = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterSalePrice)));
            }
        }

        /// <summary>
        /// 主品图片
        /// </summary>
        private string masterGoodsImage;

        /// <summary>
        /// 主品图片
        /// </summary>
        public string MasterGoodsImage
        {
            get { return masterGoodsImage; }
            set
            {
                if (string.Equals(masterGoodsImage, value, StringComparison.Ordinal))
                {
                    return;
                }

                masterGoodsImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterGoodsImage)));
            }
        }

        private string masterUnit;
        /// <summary>
        /// 主品单位
        /// </summary>
        public string MasterUnit
        {
            get { return masterUnit; }
            set
            {
                if (string.Equals(masterUnit, value, StringComparison.Ordinal))
                {
                    return;
                }

                masterUnit = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterUnit)));
            }
        }

        private decimal avgPurchasePrice;
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal AvgPurchasePrice
        {
            get { return avgPurchasePrice; }
            set
            {
                if (decimal.Equals(avgPurchasePrice, value))
                {
                    return;
                }

                avgPurchasePrice = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.AvgPurchasePrice)));
            }
        }

        /// <summary>
        /// MasterSpecType and MasterPType are raw ints; this class attaches no meaning to their
        /// values and accepts any int.
        /// </summary>
        private int masterSpecType;
        /// <summary>
        /// 主品规格类型
        /// </summary>
        public int MasterSpecType
        {
            get { return masterSpecType; }
            set
            {
                if (masterSpecType == value)
                {
                    return;
                }

                masterSpecType = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterSpecType)));
            }
        }

        private int masterPType;
        /// <summary>
        /// 主品是否促销商品
        /// </summary>
        public int MasterPType
        {
            get { return masterPType; }
            set
            {
                if (masterPType == value)
                {
                    return;
                }

                masterPType = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterPType)));
            }
        }

        /// <summary>
        /// 称重码类型
        /// </summary>
        private ProductWeightWay masterWeightWay;

        /// <summary>
        /// 称重码类型
        /// </summary>
        public ProductWeightWay MasterWeightWay
        {
            get { return masterWeightWay; }
            set
            {
                // Enum equality compares the underlying values, so re-assigning the same
                // ProductWeightWay member is silent, and any int cast to the enum is accepted
                // without a check.
                if (masterWeightWay == value)
                {
                    return;
                }

                masterWeightWay = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.MasterWeightWay)));
            }
        }
        /// <summary>
        /// Several slave spec ids are kept in a single string; nothing in this class splits it or
        /// checks it against the specs in SlaveProductList.
        /// </summary>
        private string slaveSpecIds;
        /// <summary>
        /// 子品SPECES集合
        /// </summary>
        public string SlaveSpecIds
        {
            get { return slaveSpecIds; }
            set
            {
                if (string.Equals(slaveSpecIds, value, StringComparison.Ordinal))
                {
                    return;
                }

                slaveSpecIds = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveSpecIds)));
            }
        }

        /// <summary>
        /// SlaveSumCount and SlaveCount are plain settable values; setting SlaveProductList does
        /// not recompute them, so code that fills or edits the list has to update both counts
        /// itself.
        /// </summary>
        private int slaveSumCount;
        /// <summary>
        /// 总件数
        /// </summary>
        public int SlaveSumCount
        {
            get { return slaveSumCount; }
            set
            {
                if (slaveSumCount == value)
                {
                    return;
                }

                slaveSumCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveSumCount)));
            }
        }

        private int slaveCount;
        /// <summary>
        /// 子品类别个数
        /// </summary>
        public int SlaveCount
        {
            get { return slaveCount; }
            set
            {
                if (slaveCount == value)
                {
                    return;
                }

                slaveCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveCount)));
            }
        }

        private ObservableCollection<SelectProductModelDto> slaveProductList;
        /// <summary>
        /// 组合商品中的商品集合
        /// </summary>
        public ObservableCollection<SelectProductModelDto> SlaveProductList
        {
            get { return slaveProductList; }
            set
            {
                // ObservableCollection does not override Equals, so this is reference equality: a
                // different collection holding the same items still notifies. Adding or removing
                // items inside the current collection raises that collection's CollectionChanged,
                // not PropertyChanged for SlaveProductList.
                if (Equals(slaveProductList, value))
                {
                    return;
                }

                slaveProductList = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveProductList)));
            }
        }

        public object Clone()
        {
            // MemberwiseClone copies every field as is, including the event subscriptions held by
            // BindableBase, so handlers attached to the original also get the copy's
            // notifications; at this point the copy's list field still refers to the original
            // collection.
            MultiSpecProductInfo product = (MultiSpecProductInfo)MemberwiseClone();
            // With a null list the copy keeps null too, and no notification is raised for it.
            if (SlaveProductList != null)
            {
                // The new collection copies the item references, so membership changes stay
                // separate, but if SelectProductModelDto is a class, an edit to one item shows
                // through both objects. Assigning through the setter raises PropertyChanged on the
                // copy, which reaches handlers copied from the original.
                product.SlaveProductList = new ObservableCollection<SelectProductModelDto>(SlaveProductList);
            }
            return product;
        }
    }
}
