/*
 * Holds one master item paired with a single slave item as a flat bindable row, plus a selection
 * flag. Every setter compares the new value with its backing field and returns early when they
 * match, so PropertyChanged fires only on a real change. IsSelected goes through SetProperty, and
 * the others raise the event with a nameof-built name. It has no list and no Clone, so describing
 * several slaves of one master takes one instance per slave, each repeating the master fields.
 * Fields with related meanings, such as SlaveWeightWay and SlaveIsWeightWay, are set independently
 * and never derived from each other.
 */
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Prism.Mvvm;
using System;
using System.ComponentModel;

namespace Product.Model.Pack
{
    /// <summary>
    /// Unlike MultiSpecProductInfo, this type offers no copy method; handing the same instance to
    /// two views shares its values, and a change made through either raises PropertyChanged to
    /// both.
    /// </summary>
    public class PackProductInfo : BindableBase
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

                // SetProperty reports the name IsSelected through the caller-member-name
                // mechanism; because of the check above, it is reached only when the flag actually
                // flips.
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
                // The event name comes from nameof, so it always matches the property name, here
                // "Id".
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
                // Value equality on decimal ignores scale: setting 2.00 when 2 is stored compares
                // equal, skips the event and leaves 2 with its original scale in the field.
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
                // Ordinal, case-sensitive comparison: a name differing only in letter case counts
                // as a change and notifies, while null compared with null is treated as unchanged.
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
        private decimal avgPurchasePrice; // 成本价
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal AvgPurchasePrice
        {
            get { return avgPurchasePrice; }
            set
            {
                // AvgPurchasePrice and MasterSalePrice are both plain stored decimals; neither is
                // computed from the other, and each notifies only on a change of value.
                if (decimal.Equals(avgPurchasePrice, value))
                {
                    return;
                }

                avgPurchasePrice = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.AvgPurchasePrice)));
            }
        }

        /// <summary>
        /// SlaveNum is kept as text rather than a number, so any arithmetic on it needs a parse by
        /// the caller, and the comparison below is by characters: "2" and "2.0" count as different,
        /// and replacing one with the other notifies.
        /// </summary>
        private string slaveNum;
        /// <summary>
        /// 属性name=SLAVE_NUM
        /// </summary>
        public string SlaveNum
        {
            get { return slaveNum; }
            set
            {
                if (string.Equals(slaveNum, value, StringComparison.Ordinal))
                {
                    return;
                }

                slaveNum = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveNum)));
            }
        }

        /// <summary>
        /// SlaveId and SlaveSpecId are separate longs; both start at 0, and nothing here checks
        /// that the spec id belongs to the slave id.
        /// </summary>
        private long slaveId;
        /// <summary>
        /// 子品商品编号 
        /// </summary>
        public long SlaveId
        {
            get { return slaveId; }
            set
            {
                if (slaveId == value)
                {
                    return;
                }

                slaveId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveId)));
            }
        }

        private long slaveSpecId;
        /// <summary>
        /// 子品SPEC编号 
        /// </summary>
        public long SlaveSpecId
        {
            get { return slaveSpecId; }
            set
            {
                if (slaveSpecId == value)
                {
                    return;
                }

                slaveSpecId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveSpecId)));
            }
        }

        private string slaveName;
        /// <summary>
        /// 属性名称组件
        /// </summary>
        public string SlaveName
        {
            get { return slaveName; }
            set
            {
                if (string.Equals(slaveName, value, StringComparison.Ordinal))
                {
                    return;
                }

                slaveName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveName)));
            }
        }

        private string slaveBarCode;
        /// <summary>
        /// 属性name=SLAVE_BAR_CODE
        /// </summary>
        public string SlaveBarCode
        {
            get { return slaveBarCode; }
            set
            {
                // SlaveBarCode is compared as an exact string, so leading zeros and spaces matter:
                // "012" and "12" are different values, and switching between them notifies.
                if (string.Equals(slaveBarCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                slaveBarCode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveBarCode)));
            }
        }

        private decimal slaveSalePrice;
        /// <summary>
        /// 属性name=SLAVE_SALE_PRICE
        /// </summary>
        public decimal SlaveSalePrice
        {
            get { return slaveSalePrice; }
            set
            {
                // SlaveSalePrice compares by decimal value, so a change of scale only, such as 5.5
                // to 5.50, is skipped.
                if (decimal.Equals(slaveSalePrice, value))
                {
                    return;
                }

                slaveSalePrice = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveSalePrice)));
            }
        }

        /// <summary>
        /// 子品图片
        /// </summary>
        private string slaveGoodsImage;

        /// <summary>
        /// 子品图片
        /// </summary>
        public string SlaveGoodsImage
        {
            get { return slaveGoodsImage; }
            set
            {
                if (string.Equals(slaveGoodsImage, value, StringComparison.Ordinal))
                {
                    return;
                }

                slaveGoodsImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveGoodsImage)));
            }
        }

        private string slaveUnit;
        /// <summary>
        /// 属性name=SLAVE_UNIT
        /// </summary>
        public string SlaveUnit
        {
            get { return slaveUnit; }
            set
            {
                if (string.Equals(slaveUnit, value, StringComparison.Ordinal))
                {
                    return;
                }

                slaveUnit = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveUnit)));
            }
        }

        /// <summary>
        /// SlaveWeightWay is a raw int, while MultiSpecProductInfo types its master weighing way as
        /// ProductWeightWay; any mapping between the two is done outside this class, which accepts
        /// every int.
        /// </summary>
        private int slaveWeightWay;
        /// <summary>
        /// 属性name=SLAVE_WEIGHT_WAY
        /// </summary>
        public int SlaveWeightWay
        {
            get { return slaveWeightWay; }
            set
            {
                if (slaveWeightWay == value)
                {
                    return;
                }

                slaveWeightWay = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveWeightWay)));
            }
        }

        /// <summary>
        /// SlaveSumCount is an int, so it holds whole counts only; it is not derived from
        /// SlaveInvQuanity or MasterNum, and callers set it directly.
        /// </summary>
        private int slaveSumCount;
        /// <summary>
        /// 子品数量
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

        /// <summary>
        /// SlaveInvQuanity is a decimal, so fractional quantities such as 0.5 are held exactly; the
        /// property name as spelled is also the name PropertyChanged reports, so renaming it
        /// changes what bindings must listen for.
        /// </summary>
        private decimal slaveInvQuanity;
        /// <summary>
        /// 属性name=SLAVE_INV_QUANITY
        /// </summary>
        public decimal SlaveInvQuanity
        {
            get { return slaveInvQuanity; }
            set
            {
                if (decimal.Equals(slaveInvQuanity, value))
                {
                    return;
                }

                slaveInvQuanity = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveInvQuanity)));
            }
        }
        
        /// <summary>
        /// SlaveIsWeightWay is an independent bool: assigning SlaveWeightWay never updates it and
        /// vice versa, so code that sets one of them has to keep the other consistent itself.
        /// </summary>
        private bool slaveIsWeightWay;
        /// <summary>
        /// 是否是称重商品
        /// </summary>
        public bool SlaveIsWeightWay
        {
            get { return slaveIsWeightWay; }
            set
            {
                if (slaveIsWeightWay == value)
                {
                    return;
                }

                slaveIsWeightWay = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.SlaveIsWeightWay)));
            }
        }
    }
}
