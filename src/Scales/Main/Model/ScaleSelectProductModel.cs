/*
 * Bindable product row with checkbox, index, price, stock and code fields; each setter stores a
 * value and raises PropertyChanged only when the value changes. Two read-only display properties
 * are computed from other properties: pTypeMsg maps pType to a label, and FormatSalePrice joins
 * SalePrice and puName. The setters of pType, SalePrice and puName therefore also raise the
 * derived property's name, before their own.
 */
using Infrastructure.Enums;
using Scales.Main.Model.NotifyBase;

namespace Scales.Main.Model
{
    public class ScaleSelectProductModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at their type defaults (0, false, null), so a new row already reads
        /// 标品 for pTypeMsg and ￥0/ for FormatSalePrice.
        /// </summary>
        private int _Index;
        private long _Id;
        private bool isChecked;
        private long _productId;
        private string _steelyardCode;
        private string _scaleBarCode;
        private string _pName;
        private string _subNo;
        private string _puName;
        private long _specId;
        private int _pType;
        private ProductWeightWay _WeightWay;
        private string _BarCode;
        private string _mnemonicCode;
        private decimal _SalePrice;
        /// <summary>
        /// null and 0 are different values here: changing vipPrice from null to 0 raises vipPrice.
        /// </summary>
        private decimal? _vipPrice;
        private decimal _PurPrice;
        private long _CategoryId;
        private string _CategoryPath;
        private string _CoverImageAddress;
        private decimal _invQuantity;
        private string _PinYinCode;
        /// <summary>
        /// ExpireDays is a decimal, so fractional day counts are kept as given.
        /// </summary>
        private decimal _ExpireDays;
        public int Index
        {
            get { return _Index; }
            set
            {
                // Index is a plain stored value; nothing here renumbers rows when others are added
                // or removed.
                if (_Index == value) return;
                _Index = value;
                OnPropertyChanged("Index");
            }
        }
        public long Id
        {
            get { return _Id; }
            set
            {
                if (_Id == value) return;
                _Id = value;
                OnPropertyChanged("Id");
            }
        }
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        public long ProductId
        {
            get { return _productId; }
            set
            {
                if (_productId == value) return;
                _productId = value;
                OnPropertyChanged("ProductId");
            }
        }
        public string SteelyardCode
        {
            get { return _steelyardCode; }
            set
            {
                if (_steelyardCode == value) return;
                _steelyardCode = value;
                OnPropertyChanged("SteelyardCode");
            }
        }
        /// <summary>
        /// ScaleBarCode, BarCode and SteelyardCode are separate strings; none of them is derived
        /// from another here.
        /// </summary>
        public string ScaleBarCode
        {
            get { return _scaleBarCode; }
            set
            {
                if (_scaleBarCode == value) return;
                _scaleBarCode = value;
                OnPropertyChanged("ScaleBarCode");
            }
        }
        /// <summary>
        /// Property names such as pName and puName are raised in this same lower-case spelling, and
        /// bindings must use the exact spelling.
        /// </summary>
        public string pName
        {
            get { return _pName; }
            set
            {
                if (_pName == value) return;
                _pName = value;
                OnPropertyChanged("pName");
            }
        }
        public string SubNo
        {
            get { return _subNo; }
            set
            {
                if (_subNo == value) return;
                _subNo = value;
                OnPropertyChanged("SubNo");
            }
        }
        public string puName
        {
            get { return _puName; }
            set
            {
                if (_puName == value) return;
                _puName = value;
                // FormatSalePrice has no field or setter; raising its name here tells bindings to
                // re-read it, because the unit name is part of its text.
                OnPropertyChanged("FormatSalePrice");
                OnPropertyChanged("puName");
            }
        }
        public long SpecId
        {
            get { return _specId; }
            set
            {
                if (_specId == value) return;
                _specId = value;
                OnPropertyChanged("SpecId");
            }
        }
        public int pType
        {
            get { return _pType; }
            set
            {
                if (_pType == value) return;
                _pType = value;
                // pTypeMsg is derived from pType, so its change is announced first, then pType
                // itself.
                OnPropertyChanged("pTypeMsg");
                OnPropertyChanged("pType");
            }
        }

        public string pTypeMsg
        {
            get
            {
                //0标/1,非标/3组合
                string pTypeStr = string.Empty;
                // Only 0, 1 and 3 have labels; any other value, including 2, leaves the empty
                // string.
                switch (pType)
                {
                    case 0:
                        pTypeStr = "标品";
                        break;
                    case 1:
                        pTypeStr = "非标品";
                        break;
                    case 3:
                        pTypeStr = "组合商品";
                        break;
                }

                return pTypeStr;
            }
        }
        public ProductWeightWay WeightWay
        {
            get { return _WeightWay; }
            set
            {
                // Only a different WeightWay member raises the event, and no derived property here
                // reads it.
                if (_WeightWay == value) return;
                _WeightWay = value;
                OnPropertyChanged("WeightWay");
            }
        }
        public string BarCode
        {
            get { return _BarCode; }
            set
            {
                if (_BarCode == value) return;
                _BarCode = value;
                OnPropertyChanged("BarCode");
            }
        }
        public string mnemonicCode
        {
            get { return _mnemonicCode; }
            set
            {
                if (_mnemonicCode == value) return;
                _mnemonicCode = value;
                OnPropertyChanged("mnemonicCode");
            }
        }
        public decimal SalePrice
        {
            get { return _SalePrice; }
            set
            {
                if (_SalePrice == value) return;
                _SalePrice = value;
                // Same pairing as puName: a new SalePrice changes the FormatSalePrice text, so
                // both names are raised.
                OnPropertyChanged("FormatSalePrice");
                OnPropertyChanged("SalePrice");
            }
        }
        public decimal? vipPrice
        {
            get { return _vipPrice; }
            set
            {
                if (_vipPrice == value) return;
                _vipPrice = value;
                // vipPrice does not feed FormatSalePrice, so only its own name is raised.
                OnPropertyChanged("vipPrice");
            }
        }
        public decimal PurPrice
        {
            get { return _PurPrice; }
            set
            {
                if (_PurPrice == value) return;
                _PurPrice = value;
                OnPropertyChanged("PurPrice");
            }
        }
        public string FormatSalePrice
        {
            get
            {
                // Built on each read with the current culture's decimal formatting, which keeps
                // the decimal's scale: SalePrice 12.50 and puName kg give ￥12.50/kg, and a null
                // puName leaves the text ending at the slash.
                return $"￥{SalePrice}/{puName}";
            }
        }
        public long CategoryId
        {
            get { return _CategoryId; }
            set
            {
                // CategoryId and CategoryPath are set independently; changing one does not update
                // or announce the other.
                if (_CategoryId == value) return;
                _CategoryId = value;
                OnPropertyChanged("CategoryId");
            }
        }
        public string CategoryPath
        {
            get { return _CategoryPath; }
            set
            {
                if (_CategoryPath == value) return;
                _CategoryPath = value;
                OnPropertyChanged("CategoryPath");
            }
        }
        public string CoverImageAddress
        {
            get { return _CoverImageAddress; }
            set
            {
                if (_CoverImageAddress == value) return;
                _CoverImageAddress = value;
                OnPropertyChanged("CoverImageAddress");
            }
        }
        public decimal invQuantity
        {
            get { return _invQuantity; }
            set
            {
                if (_invQuantity == value) return;
                _invQuantity = value;
                OnPropertyChanged("invQuantity");
            }
        }
        public string PinYinCode
        {
            get { return _PinYinCode; }
            set
            {
                if (_PinYinCode == value) return;
                _PinYinCode = value;
                OnPropertyChanged("PinYinCode");
            }
        }
        public decimal ExpireDays
        {
            get { return _ExpireDays; }
            set
            {
                if (_ExpireDays == value) return;
                _ExpireDays = value;
                OnPropertyChanged("ExpireDays");
            }
        }
    }
}
