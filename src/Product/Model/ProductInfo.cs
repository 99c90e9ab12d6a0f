/*
 * Holds the bindable product view model and the plain request and response shapes used for
 * product, price history, batch add and category calls. ProductInfo is a Prism BindableBase. Each
 * of its setters compares the old and new values and returns early when they are equal, so
 * notifications and side effects fire only on a real change. Four setters (WeightWay, PType,
 * TimePriceFlag and SlaveProductType) share the ShowWeightWay list and append tag entries with Ids
 * 0 to 3 when they take certain values; these setters only append and never remove. The Weight and
 * Quantity setters drive Amount and the Action callback, so SalePrice and Action need to be set
 * before them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Cashier.Common;
using CsvHelper.Configuration.Attributes;
using hyjiacan.py4n;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Product.Model
{
    /// <summary>
    /// Bindable product record. Some setters call SetProperty and others assign the field and then
    /// call OnPropertyChanged; both routes raise PropertyChanged under the property's name. The
    /// explicit equality check before SetProperty repeats the check that SetProperty makes itself,
    /// so either route notifies only when the value changes.
    /// </summary>
    public class ProductInfo : BindableBase
    {
        public string SteelyardCode
        {
            get => steelyardCode;
            set
            {
                // The comparison is ordinal, so values that differ only in letter case count as a
                // change and notify.
                if (string.Equals(steelyardCode, value, StringComparison.Ordinal))
                    return;
                steelyardCode = value;
                OnPropertyChanged(nameof(SteelyardCode));

            }
        }
        public bool IsSelected
        {
            get => isSelected;

            set
            {

                if (isSelected == value)
                    return;
                SetProperty(ref isSelected, value);
            }
        }
        public long Id
        {
            get => id;
            set
            {

                if (id == value)
                    return;
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string MnemonicCode
        {
            get => mnemonicCode;
            set
            {
                if (string.Equals(mnemonicCode, value, StringComparison.Ordinal))
                    return;
                mnemonicCode = value;
                OnPropertyChanged(nameof(MnemonicCode));

            }
        }

        public string SelectBarCode
        {
            get => selectBarCode;
            set
            {
                if (string.Equals(selectBarCode, value, StringComparison.Ordinal))
                    return;
                selectBarCode = value;
                OnPropertyChanged(nameof(SelectBarCode));
            }
        }

        public string ScaleBarCode
        {
            get => scaleBarCode;
            set
            {

                if (string.Equals(scaleBarCode, value, StringComparison.Ordinal))
                    return;
                scaleBarCode = value;
                OnPropertyChanged(nameof(ScaleBarCode));

            }
        }

        /// <summary>
        /// Setting this directly leaves SlaveNumStr untouched; only the opposite direction is kept
        /// in sync.
        /// </summary>
        public decimal SlaveNum
        {
            get => _slaveNum;
            set
            {
                if (decimal.Equals(_slaveNum, value))
                    return;
                SetProperty(ref this._slaveNum, value);
            }
        }
        /// <summary>
        /// Text form of SlaveNum. Storing it also re-derives SlaveNum through the ToDecimal
        /// extension, called with 0 and NumberStyles.Currency. That number style permits thousands
        /// separators and a currency symbol in the text.
        /// </summary>
        public string SlaveNumStr
        {
            get => _slaveNumStr;
            set
            {
                if (string.Equals(_slaveNumStr, value, StringComparison.Ordinal))
                    return;

                SetProperty(ref _slaveNumStr, value);
                // Runs after SetProperty, so listeners see SlaveNumStr change first. SlaveNum then
                // raises its own notification only if the parsed value differs from the current
                // one.
                SlaveNum = value.ToDecimal(0, NumberStyles.Currency);
            }
        }

        public string Unit
        {
            get => unit;
            set
            {
                if (string.Equals(unit, value, StringComparison.Ordinal))
                    return;
                unit = value;
                OnPropertyChanged(nameof(Unit));

            }
        }

        public string GoodsBitmapImage
        {
            get => goodsBitmapImage;
            set
            {
                if (string.Equals(goodsBitmapImage, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref goodsBitmapImage, value);

            }
        }

        public decimal SalePrice
        {
            get => salePrice;
            set
            {
                if (decimal.Equals(salePrice, value))
                    return;
                SetProperty(ref salePrice, value);

            }
        }
        /// <summary>
        /// Nullable. The equality check falls back to object equality, so null to null is no
        /// change, while null to any number, or back, notifies.
        /// </summary>
        public decimal? VipPrice
        {
            get => vipPrice;
            set
            {
                if (decimal.Equals(vipPrice, value))
                    return;
                SetProperty(ref this.vipPrice, value);

            }
        }

        /// <summary>
        /// This property and GrossProfitRate are stored as text, unlike SalePrice. Nothing in this
        /// class parses or derives them.
        /// </summary>
        public string AveragePurchasePrice
        {
            get => averagePurchasePrice;
            set
            {
                if (string.Equals(averagePurchasePrice, value, StringComparison.Ordinal))
                    return;
               SetProperty(ref averagePurchasePrice, value);

            }
        }

        public bool IsListingProducts
        {
            get => isListingProducts;
            set
            {
                if (isListingProducts == value)
                    return;
                SetProperty(ref this.isListingProducts, value);

            }
        }

        public string GrossProfitRate
        {
            get => grossProfitRate;
            set
            {
                if (string.Equals(grossProfitRate, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref grossProfitRate, value);

            }
        }

        public string FirstType
        {
            get => firstType;
            set
            {
                if (string.Equals(firstType, value, StringComparison.Ordinal))
                    return;
                firstType = value;
                OnPropertyChanged(nameof(FirstType));

            }
        }

        public string SecondType
        {
            get => secondType;
            set
            {
                if (string.Equals(secondType, value, StringComparison.Ordinal))
                    return;
                secondType = value;

                OnPropertyChanged(nameof(SecondType));

            }
        }

        /// <summary>
        /// Compared by reference. Adding to or removing from the current list raises no
        /// notification; assign a new list for bound views to refresh.
        /// </summary>
        public List<string> CodeString
        {
            get => codeString;
            set
            {
                if (object.Equals(codeString, value))
                    return;
                codeString = value;
                OnPropertyChanged(nameof(CodeString));

            }
        }

        /// <summary>
        /// A value of 1 tags the product with the weighing label (Id 0); any other value tags it
        /// with the counting label (Id 1). The field starts at 0, so assigning 0 to a fresh
        /// instance returns early and adds nothing. Assigning 1 and then 0 leaves both labels in
        /// the list.
        /// </summary>
        public int WeightWay
        {
            get => weightWay;
            set
            {
                if (weightWay == value)
                    return;
                weightWay = value;
                OnPropertyChanged(nameof(WeightWay));

                if (value == 1)
                {
                    // When the list itself is null, the null-conditional Find yields null and
                    // control reaches Add. This path therefore relies on the list being non-null,
                    // which the field initializer provides.
                    if (ShowWeightWay?.Find(f => f.Id == 0) == null)
                    {
                        ShowWeightWay.Add(new LabelInfo()
                        {
                            Id = 0,
                            Name = "称重",
                            IsShow = true
                        });
                        // Turns the label area on so the tags show. No setter in this class sets
                        // it back to false.
                        IsShowWeightWayLabel = true;
                    }
                }
                else
                {
                    if (ShowWeightWay?.Find(f => f.Id == 1) == null)
                    {
                        ShowWeightWay.Add(new LabelInfo()
                        {
                            Id = 1,
                            Name = "计数",
                            IsShow = true
                        });
                        IsShowWeightWayLabel = true;
                    }
                }

            }
        }
        /// <summary>
        /// Compared by reference, like CodeString. Labels appended through Add by the other setters
        /// raise no ShowWeightWay notification; those setters raise IsShowWeightWayLabel instead.
        /// </summary>
        public List<LabelInfo> ShowWeightWay
        {
            get => showWeightWay;
            set
            {
                if (object.Equals(showWeightWay, value))
                    return;
                SetProperty(ref showWeightWay, value);

            }
        }
        /// <summary>
        /// After this flag first becomes true, further label additions leave it unchanged and so
        /// raise no event.
        /// </summary>
        public bool IsShowWeightWayLabel
        {
            get => isShowWeightWayLabel;
            set
            {
                if (isShowWeightWayLabel == value)
                    return;
                SetProperty(ref this.isShowWeightWayLabel, value);

            }
        }
        public int PType
        {
            get => pType;
            set
            {
                if (pType == value)
                    return;
                pType = value;
                OnPropertyChanged(nameof(PType));

                // Type 2 appends the combination label (Id 2). SlaveProductType checks for this
                // label later, so PType must be assigned first for that rule to take effect.
                if (value == 2)//组合商品
                {
                    if (ShowWeightWay?.Find(f => f.Id == 2) == null)
                    {
                        ShowWeightWay.Add(new LabelInfo()
                        {
                            Id = 2,
                            Name = "组合",
                            IsShow = true
                        });
                        IsShowWeightWayLabel = true;
                    }
                }

            }
        }
        public string UnitName
        {
            get => unitName;
            set
            {
                if (string.Equals(unitName, value, StringComparison.Ordinal))
                    return;
                unitName = value;

                OnPropertyChanged(nameof(UnitName));

            }
        }

        public bool IsShowLabelTypeName
        {
            get => isShowLabelTypeName;
            set
            {
                if (isShowLabelTypeName == value)
                    return;
                isShowLabelTypeName = value;
                OnPropertyChanged(nameof(IsShowLabelTypeName));

            }
        }
        /// <summary>
        /// Callback that the Quantity setter runs after each real quantity change. Delegates are
        /// compared by equality, so assigning an equal delegate does not notify.
        /// </summary>
        public Action Action
        {
            get => action;
            set
            {
                if (object.Equals(action, value))
                    return;
                action = value;
                OnPropertyChanged(nameof(Action));

            }
        }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int? Quantity
        {
            get => quantity;
            set
            {
                if (quantity == value)
                    return;
                SetProperty(ref quantity, value);

              // Runs after SetProperty, so the callback reads the new Quantity. A null Action is
              // skipped.
              Action? .Invoke();
            }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public string Weight
        {
            get => weight;
            set
            {
                // Weight is text; each real change recomputes Amount from it and from the current
                // SalePrice.
                if (string.Equals(weight, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref weight, value);

                if (!string.IsNullOrEmpty(weight))
                {
                    // decimal.Parse uses the current culture and throws FormatException on text
                    // that is not a number, such as a trailing unit. For example, Weight "1.5"
                    // with SalePrice 12 gives Amount 18.0. Amount is not recomputed when SalePrice
                    // changes later, so set SalePrice first.
                    Amount = decimal.Parse(weight) * SalePrice;
                }
                else
                {
                    // A null or empty weight resets Amount to 0 instead of parsing.
                    Amount = 0;
                }

            }
        } //重量
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount
        {
            get => amount;
            set
            {
                if (decimal.Equals(amount, value))
                    return;
                SetProperty(ref amount, value);

            }
        }//总金额

        public string ShowName
        {
            get => showName;
            set
            {
                if (string.Equals(showName, value, StringComparison.Ordinal))
                    return;
                showName = value;
                OnPropertyChanged(nameof(ShowName));

            }
        }

        public long SpecId
        {
            get => specId;
            set
            {
                if (specId == value)
                    return;
                specId = value;
                OnPropertyChanged(nameof(SpecId));

            }
        }//用于删除规格

        public Visibility ShowWeightTip
        {
            get => showWeightTip;
            set
            {
                if (showWeightTip == value)
                    return;
                showWeightTip = value;
                OnPropertyChanged(nameof(ShowWeightTip));

            }
        }
        /// <summary>
        /// 是否展示下拉框
        /// </summary>
        public bool IsShowSelectComboBox
        {
            get => isShowSelectComboBox;
            set
            {
                if (isShowSelectComboBox == value)
                    return;
                SetProperty(ref this.isShowSelectComboBox, value);

            }
        }

        public bool IsShowErrorMsg
        {
            get => isShowErrorMsg;
            set
            {
                if (isShowErrorMsg == value)
                    return;
                SetProperty(ref this.isShowErrorMsg, value);

            }
        }

        public int TimePriceFlag
        {
            get => timePriceFlag;
            set
            {
                if (timePriceFlag == value)
                    return;

                // The time price label (Id 3) is appended before the field is stored and before
                // TimePriceFlag notifies, so a handler on IsShowWeightWayLabel still reads the old
                // flag. Values other than 1 add nothing and remove nothing.
                if (value == 1)
                {
                    if (ShowWeightWay?.Find(f => f.Id == 3) == null)//时价
                    {
                        ShowWeightWay.Add(new LabelInfo()
                        {
                            Id = 3,
                            Name = "时价",
                            IsShow = true
                        });
                        IsShowWeightWayLabel = true;
                    }

                }
                // The field is stored only after the label step, unlike the other label setters,
                // which store first.
                timePriceFlag = value;
                OnPropertyChanged(nameof(TimePriceFlag));

            }
        }
        public int SlaveProductType
        {
            get => slaveProductType;
            set
            {
                if (slaveProductType == value)
                    return;
                slaveProductType = value;

                OnPropertyChanged(nameof(SlaveProductType));

                // Adds the weighing label (Id 0) only when three things hold: no Id 0 label exists
                // yet, a combination label (Id 2) is already present, and the new value is 11. For
                // example, PType 2 then SlaveProductType 11 yields the labels 组合 and 称重. The
                // reverse order yields only 组合, because Id 2 is missing when this check runs.
                if (ShowWeightWay?.Find(f => f.Id == 0) == null)//称重
                {
                    if (ShowWeightWay?.Find(f => f.Id == 2) != null && value == 11)//组合商品
                    {
                        ShowWeightWay.Add(new LabelInfo()
                        {
                            Id = 0,
                            Name = "称重",
                            IsShow = true
                        });
                        IsShowWeightWayLabel = true;

                    }
                }
            }
        }
        public long SlaveId
        {
            get => slaveId;
            set
            {
                if (slaveId == value)
                    return;
                slaveId = value;

                OnPropertyChanged(nameof(SlaveId));

            }
        }


        public string InvQuantity
        {
            get => invQuantity;
            set
            {
                if (string.Equals(invQuantity, value, StringComparison.Ordinal))
                    return;
                invQuantity = value;
                OnPropertyChanged(nameof(InvQuantity));

            }
        }

        public decimal QuantityMax
        {
            get => quantityMax;
            set
            {
                if (decimal.Equals(quantityMax, value))
                    return;
                quantityMax = value;
                OnPropertyChanged(nameof(QuantityMax));
            }
        }

        public bool CanDecimal
        {
            get => canDecimal;
            set
            {
                if (canDecimal == value)
                    return;
                canDecimal = value;

                OnPropertyChanged(nameof(CanDecimal));

            }
        }

        public int PackageType
        {
            get => packageType;
            set
            {
                if (packageType == value)
                    return;
                packageType = value;

                OnPropertyChanged(nameof(PackageType));

            }
        }

        public int SpecType
        {
            get => specType;
            set
            {
                if (specType == value)
                    return;
                specType = value;

                OnPropertyChanged(nameof(SpecType));

            }
        }
        public int Type
        {
            get => type;
            set
            {
                if (type == value)
                    return;
                type = value;

                OnPropertyChanged(nameof(Type));

            }
        }

        public string ProduceDate
        {
            get => produceDate;
            set
            {
                if (string.Equals(produceDate, value, StringComparison.Ordinal))
                    return;
                produceDate = value;
                OnPropertyChanged(nameof(ProduceDate));

            }
        }

        public string taxCode
        {
            get => _taxCode;
            set
            {
                if (string.Equals(_taxCode, value, StringComparison.Ordinal))
                    return;
                _taxCode = value;
                OnPropertyChanged(nameof(taxCode));

            }
        }

        /// <summary>
        /// Nullable, and compared through object equality, so null to null is no change.
        /// </summary>
        public long? taxRate
        {
            get => _taxRate;
            set
            {
                if (long.Equals(_taxRate, value))
                    return;
                _taxRate = value;
                OnPropertyChanged(nameof(taxRate));

            }
        }

        public string taxGoodsName
        {
            get => _taxGoodsName;
            set
            {
                if (string.Equals(_taxGoodsName, value, StringComparison.Ordinal))
                    return;
               SetProperty(ref _taxGoodsName, value);
              
            }
        }

        public string groupRule
        {
            get => _groupRule;
            set
            {
                if (string.Equals(_groupRule, value, StringComparison.Ordinal))
                    return;
                _groupRule = value;
                OnPropertyChanged(nameof(groupRule));

            }
        }

        public string TipDesc1
        {
            get => _tipDesc1;
            set
            {
                if (string.Equals(_tipDesc1, value, StringComparison.Ordinal))
                    return;
                _tipDesc1 = value;
                OnPropertyChanged(nameof(TipDesc1));

            }
        }

        public string TipDesc2
        {
            get => _tipDesc2;
            set
            {
                if (string.Equals(_tipDesc2, value, StringComparison.Ordinal))
                    return;
                _tipDesc2 = value;
                OnPropertyChanged(nameof(TipDesc2));

            }
        }
        public string SupplierCode
        {
            get => _supplierCode;
            set
            {
                if (string.Equals(_supplierCode, value, StringComparison.Ordinal))
                    return;
                _supplierCode = value;
                OnPropertyChanged(nameof(SupplierCode));

            }
        }
        public string SupplierName
        {
            get => _supplierName;
            set
            {
                if (string.Equals(_supplierName, value, StringComparison.Ordinal))
                    return;
                _supplierName = value;
                OnPropertyChanged(nameof(SupplierName));

            }
        }

        private string steelyardCode;//称
        private bool isSelected;
        /// <summary>
        /// Starts true, so a new instance reports IsListingProducts as true until a caller changes
        /// it.
        /// </summary>
        private bool isListingProducts = true;//是否上架 用于区分单体模式
        private long id;
        private string name;
        private string mnemonicCode;
        private string selectBarCode;
        private string scaleBarCode;
        private decimal _slaveNum;
        private string _slaveNumStr;
        private string unit;
        private string goodsBitmapImage;
        private decimal salePrice;
        private decimal? vipPrice;
        private string averagePurchasePrice;
        private string grossProfitRate;
        private string firstType;
        private string secondType;
        private List<string> codeString;
        private int weightWay;
        private bool isShowWeightWayLabel;
        /// <summary>
        /// Created empty here so the label-appending setters can call Add without any prior
        /// assignment.
        /// </summary>
        private List<LabelInfo> showWeightWay = new List<LabelInfo>();//商品标签
        private int pType;
        private string unitName;
        private bool isShowLabelTypeName;
        private Action action;
        private decimal amount;
        private long specId;
        private bool isShowSelectComboBox;
        private bool isShowErrorMsg;
        private int timePriceFlag;
        private int slaveProductType;
        private long slaveId;
        private string invQuantity;
        private decimal quantityMax;
        /// <summary>
        /// Starts true, so CanDecimal reads true on a new instance.
        /// </summary>
        private bool canDecimal = true;
        private int packageType;
        private int specType;
        private int type;
        private string produceDate;
        private string _taxCode;
        private long? _taxRate;
        private string _taxGoodsName;
        private string _groupRule;
        private string _tipDesc1;
        private string _tipDesc2;
        private string _supplierCode;
        private string _supplierName;

        /// <summary>
        /// Starts at 1. Because this is a field initializer, it bypasses the setter and never runs
        /// the Action callback.
        /// </summary>
        private int? quantity = 1;//商品数量
        /// <summary>
        /// Starts empty, which matches Amount's initial 0 under the Weight setter's rule.
        /// </summary>
        private string weight = "";//重量

        /// <summary>
        /// Initial ShowName text. As a field initializer, it raises no notification.
        /// </summary>
        private string showName = "苹果";//品类
        /// <summary>
        /// Hidden keeps the element's layout space reserved, unlike Collapsed.
        /// </summary>
        private Visibility showWeightTip = Visibility.Hidden;
    }


    /// <summary>
    /// Tag entry kept in ProductInfo.ShowWeightWay. ProductInfo's setters use Ids 0 to 3 and detect
    /// duplicates by Id alone.
    /// </summary>
    public class LabelInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public bool IsShow { get; set; }
        public string TaxCode { get; set; }
        public long? TaxRate { get; set; }
        public string TaxGoodsName { get; set; }
    }

    /// <summary>
    /// A name with an optional Id; only Id carries the nullable annotation.
    /// </summary>
    public class ProductLable
    {
        public string Name { get; set; }
        public string? Id { get; set; }

    }



    /// <summary>
    /// No JsonProperty attributes rename these members, so Newtonsoft serializes them under their
    /// lowercase, underscored names as written. created_at and updated_at are DateTime, so their
    /// text must be readable as a date.
    /// </summary>
    public class ProductLibary
    {
        public string barcode { get; set; }
        public string brand { get; set; }
        public bool checkCorrect { get; set; }
        public DateTime created_at { get; set; }
        public long id { get; set; }
        public string made_in { get; set; }
        public string name { get; set; }
        public decimal price { get; set; }
        public string spec { get; set; }
        public string supplier { get; set; }
        public string unit { get; set; }
        public DateTime updated_at { get; set; }
    }

    /// <summary>
    /// Paged result wrapper. Records holds one ProductPriceHistoryPageResp per entry and orders
    /// holds OrderItems. pages is text, while current, size and total are numbers.
    /// </summary>
    public class ProductPriceChangeModel
    {
        public string countId { get; set; }
        public long current { get; set; }
        public bool hitCount { get; set; }
        public long maxLimit { get; set; }
        public bool optimizeCountSql { get; set; }

        public List<OrderItems> orders { get; set; }
        public string pages { get; set; }
        public List<ProductPriceHistoryPageResp> Records { get; set; }
        public bool searchCount { get; set; }
        public long size { get; set; }
        public long total { get; set; }
    }

    public class OrderItems
    {
        public bool asc { get; set; }
        public string column { get; set; }
    }


    /// <summary>
    /// One price change entry. afterPrice, beforePrice and diffPrice all come from the payload;
    /// nothing here derives diffPrice from the other two.
    /// </summary>
    public class ProductPriceHistoryPageResp
    {

        public decimal afterPrice { get; set; }
        public decimal beforePrice { get; set; }
        public string createDate { get; set; }
        public string createUser { get; set; }
        public decimal diffPrice { get; set; }
        public int pageNum { get; set; }
        public int pageSize { get; set; }
        public string priceHistoryReason { get; set; }
        public string priceHistoryType { get; set; }
        public long productId { get; set; }
    }

    /// <summary>
    /// Request envelope made only of strings. data is typed as string, so any inner payload has to
    /// be in text form before it is assigned.
    /// </summary>
    public class ProductRequestBase
    {
        public string api_ver { get; set; }
        public string sign_type { get; set; }
        public string terminal_no { get; set; }
        public string pos_no { get; set; }
        public string trace_no { get; set; }
        public string user_id { get; set; }
        public string sys_no { get; set; }
        public string data { get; set; }


        public string key_sign { get; set; }
    }

    public class ProductResponse
    {
        public string dataId { get; set; }
        public string tableName { get; set; }
    }

    public class AddProductResultBean
    {
        /// <summary>
        /// With NullValueHandling.Ignore, a null value is left out when writing and a null token is
        /// skipped when reading. An absent failIdList therefore leaves FailIdList null rather than
        /// an empty array.
        /// </summary>
        [JsonProperty("failIdList", NullValueHandling = NullValueHandling.Ignore)]
        public string[] FailIdList { get; set; }

        [JsonProperty("msg", NullValueHandling = NullValueHandling.Ignore)]
        public string Msg { get; set; }
    }
    /// <summary>
    /// Each item pairs an id with its list of ProductResponse entries, each naming a dataId and
    /// tableName.
    /// </summary>
    public class productAddBatchDataRespList
    {
        public string id { get; set; }
        public List<ProductResponse> productAddDataRespList { get; set; }

    }

    /// <summary>
    /// Batch add response: the per-item results together with one AddProductResultBean carrying
    /// FailIdList and Msg.
    /// </summary>
    public class ProductCommonAddBatchResp
    {
        public List<productAddBatchDataRespList> productAddBatchDataRespList { get; set; }
        public AddProductResultBean addProductResultBean { get; set; }
    }

    /// <summary>
    /// Bindable category row. Each setter notifies only on change, so assigning IsChecked its
    /// current value raises nothing.
    /// </summary>
    public class ProductTypeItem : BindableBase
    {
        private int _id;
        private string _name;
        private int _productCount;
        private bool _isChecked;

        public int Id
        {
            get => _id;
            set
            {
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        public int ProductCount
        {
            get => _productCount;
            set
            {
                if (_productCount == value)
                    return;
                _productCount = value;
                OnPropertyChanged(nameof(ProductCount));
            }
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value)
                    return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

    }
    /// <summary>
    /// Bindable unit option that uses SetProperty throughout, with the same change-only
    /// notification as the other models here.
    /// </summary>
    public class ProductUnitModel : BindableBase
    {
        private long _id;
        private string _unitName;
        private int _unitType;
        private bool _isSelected;

        public long Id
        {
            get => _id;
            set
            {
                if (_id == value)
                    return;
                SetProperty(ref this._id, value);
            }
        }

        public string UnitName
        {
            get => _unitName;
            set
            {
                if (string.Equals(_unitName, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref this._unitName, value);
            }
        }
        public int UnitType
        {
            get => _unitType;
            set
            {
                if (_unitType == value)
                    return;
                SetProperty(ref this._unitType, value);
            }
        }
        public bool IsSelected 
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;
                SetProperty(ref this._isSelected, value);
            }
        }

    }

    public class ProductCategoryAddReq
    {
        /// <summary>
        /// The JSON keys are fixed by the attributes, so renaming these properties leaves the wire
        /// names unchanged. Null members are left out of serialized output, so only the fields that
        /// are set get sent.
        /// </summary>
        [JsonProperty("categoryVoList", NullValueHandling = NullValueHandling.Ignore)]
        public List<ProductCategoryVo> CategoryVoList { get; set; }

        [JsonProperty("level1Id", NullValueHandling = NullValueHandling.Ignore)]
        public string Level1Id { get; set; }

        /// <summary>
        /// Nullable so it can be left out under the Ignore rule instead of being written as 0.
        /// </summary>
        [JsonProperty("pcLevel", NullValueHandling = NullValueHandling.Ignore)]
        public long? PcLevel { get; set; }
    }
}
