/*
 * Holds the detail record of a single product as bindable properties on BaseModel: codes, stock,
 * category, unit, brand, supplier, price limits, points, tax and status. Each setter compares the
 * incoming value with its backing field and returns without notifying when they are equal;
 * otherwise it stores the value and calls the inherited OnPropertyChanged. The comparison depends
 * on the type: ordinal for strings, Nullable.Equals for nullable numbers, decimal.Equals for
 * decimals, plain == for other value types and reference equality for the spec list. The one
 * linked pair is managerType and strmanagerType: setting managerType to 0, 1 or 2 also sets a
 * matching text label.
 */
using Cashier.Infrastructure.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Cashier.Model
{
    /// <summary>
    /// Suppresses IDE1006 so the lowercase property names pass the naming-style analyzer.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "ignore")]
    public class GetProductDetailInfoModel : BaseModel
    {

        private string _id;

        /// <summary>
        /// PLU
        /// </summary>

        public string id
        {
            get => _id;
            set
            {
                // id is a string here, so the ordinal check treats "001" and "1" as different
                // values and notifies on the switch.
                if (string.Equals(_id, value, StringComparison.Ordinal)) return;
                _id = value;
                OnPropertyChanged();
            }
        }

        private string _barCode;

        /// <summary>
        /// 条码
        /// </summary>

        public string barCode
        {
            get => _barCode;
            set
            {
                if (string.Equals(_barCode, value, StringComparison.Ordinal)) return;
                _barCode = value;
                OnPropertyChanged();
            }
        }

        private string _subNo;

        /// <summary>
        /// 子单号
        /// </summary>
        public string subNo
        {
            get => _subNo;
            set
            {
                if (string.Equals(_subNo, value, StringComparison.Ordinal)) return;
                _subNo = value;
                OnPropertyChanged();
            }
        }

        private string _mnemonicCode;

        /// <summary>
        /// 助记码
        /// </summary>

        public string mnemonicCode
        {
            get => _mnemonicCode;
            set
            {
                if (string.Equals(_mnemonicCode, value, StringComparison.Ordinal)) return;
                _mnemonicCode = value;
                OnPropertyChanged();
            }
        }

        private int _stockFlag;

        /// <summary>
        /// 库存关系标识
        /// </summary>

        public int stockFlag
        {
            get => _stockFlag;
            set
            {
                if (_stockFlag == value) return;
                _stockFlag = value;
                OnPropertyChanged();
            }
        }

        private double? _quantity;

        /// <summary>
        /// 库存量
        /// </summary>

        public double? quantity
        {
            get => _quantity;
            set
            {
                // Nullable.Equals treats two nulls as equal and null versus 0 as different, so
                // clearing a stock quantity of 0 to null still notifies. For double, two NaN
                // values also count as equal here.
                if (Nullable.Equals(_quantity, value)) return;
                _quantity = value;
                OnPropertyChanged();
            }
        }

        private string? _categoryId;

        /// <summary>
        /// 门类ID
        /// </summary>

        public string?  categoryId
        {
            get => _categoryId;
            set
            {
                // categoryId is nullable; assigning null over null returns early, while null to ""
                // is a change.
                if (string.Equals(_categoryId, value, StringComparison.Ordinal)) return;
                _categoryId = value;
                OnPropertyChanged();
            }
        }

        private string _unitId;

        /// <summary>
        /// 计量单位ID
        /// </summary>

        public string unitId
        {
            get => _unitId;
            set
            {
                if (string.Equals(_unitId, value, StringComparison.Ordinal)) return;
                _unitId = value;
                OnPropertyChanged();
            }
        }

        private string _brandId;

        /// <summary>
        /// 品牌ID
        /// </summary>

        public string brandId
        {
            get => _brandId;
            set
            {
                if (string.Equals(_brandId, value, StringComparison.Ordinal)) return;
                _brandId = value;
                OnPropertyChanged();
            }
        }

        private string _supplierId;

        /// <summary>
        /// 供应商ID
        /// </summary>

        public string supplierId
        {
            get => _supplierId;
            set
            {
                if (string.Equals(_supplierId, value, StringComparison.Ordinal)) return;
                _supplierId = value;
                OnPropertyChanged();
            }
        }

        private string _productArea;

        /// <summary>
        /// 产地
        /// </summary>

        public string productArea
        {
            get => _productArea;
            set
            {
                if (string.Equals(_productArea, value, StringComparison.Ordinal)) return;
                _productArea = value;
                OnPropertyChanged();
            }
        }

        private int _weightWay;

        /// <summary>
        /// 取重方式
        /// </summary>

        public int weightWay
        {
            get => _weightWay;
            set
            {
                if (_weightWay == value) return;
                _weightWay = value;
                OnPropertyChanged();
            }
        }

        private List<ProductSpecPosAddVosItem> _productSpecPosAddVos;

        /// <summary>
        /// 商品规格POS新增对象 实体
        /// </summary>

        public List<ProductSpecPosAddVosItem> productSpecPosAddVos
        {
            get => _productSpecPosAddVos;
            set
            {
                // Equals on two lists compares references, so assigning the same List instance
                // again does not notify. Adding or removing items in the current list never raises
                // a notification for this property.
                if (Equals(_productSpecPosAddVos, value)) return;
                _productSpecPosAddVos = value;
                OnPropertyChanged();
            }
        }

        private string _createUser;

        /// <summary>
        /// 创建人
        /// </summary>

        public string createUser
        {
            get => _createUser;
            set
            {
                if (string.Equals(_createUser, value, StringComparison.Ordinal)) return;
                _createUser = value;
                OnPropertyChanged();
            }
        }

        private string _productionDate;

        /// <summary>
        /// 生产日期
        /// </summary>

        public string productionDate
        {
            get => _productionDate;
            set
            {
                if (string.Equals(_productionDate, value, StringComparison.Ordinal)) return;
                _productionDate = value;
                OnPropertyChanged();
            }
        }

        private int? _expireDays;

        /// <summary>
        /// 保量天数
        /// </summary>

        public int? expireDays
        {
            get => _expireDays;
            set
            {
                if (Nullable.Equals(_expireDays, value)) return;
                _expireDays = value;
                OnPropertyChanged();
            }
        }

        private bool _priceVolatile;

        /// <summary>
        /// 价格浮动
        /// </summary>

        public bool priceVolatile
        {
            get => _priceVolatile;
            set
            {
                if (_priceVolatile == value) return;
                _priceVolatile = value;
                OnPropertyChanged();
            }
        }

        private decimal? _lowerLimit;

        /// <summary>
        /// 价格下限
        /// </summary>

        public decimal? lowerLimit
        {
            get => _lowerLimit;
            set
            {
                // lowerLimit and topLimit are set independently; nothing here checks that
                // lowerLimit stays at or below topLimit.
                if (Nullable.Equals(_lowerLimit, value)) return;
                _lowerLimit = value;
                OnPropertyChanged();
            }
        }

        private decimal? _topLimit;

        /// <summary>
        /// 价格上限
        /// </summary>

        public decimal? topLimit
        {
            get => _topLimit;
            set
            {
                if (Nullable.Equals(_topLimit, value)) return;
                _topLimit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// purchaseSpec starts at 1 rather than 0, so an unassigned model reports a spec of 1.
        /// </summary>
        private double _purchaseSpec = 1;

        /// <summary>
        /// 采购规格
        /// </summary>

        public double purchaseSpec
        {
            get => _purchaseSpec;
            set
            {
                // Unlike the Nullable.Equals check on quantity, == on a double is false for NaN
                // versus NaN, so assigning NaN while NaN is stored notifies every time.
                if (_purchaseSpec == value) return;
                _purchaseSpec = value;
                OnPropertyChanged();
            }
        }

        private int _quickInventoryFlag;

        /// <summary>
        /// 闪点库存
        /// </summary>

        public int quickInventoryFlag
        {
            get => _quickInventoryFlag;
            set
            {
                if (_quickInventoryFlag == value) return;
                _quickInventoryFlag = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// pointFlag starts at 1, so a model that never receives this value reports 1 instead of 0.
        /// </summary>
        private int _pointFlag = 1;

        /// <summary>
        /// 是否需应用积分规则
        /// </summary>

        public int pointFlag
        {
            get => _pointFlag;
            set
            {
                if (_pointFlag == value) return;
                _pointFlag = value;
                OnPropertyChanged();
            }
        }

        private decimal _pointValue;

        /// <summary>
        /// 获得积分
        /// </summary>

        public decimal pointValue
        {
            get => _pointValue;
            set
            {
                // decimal.Equals compares the numeric value and ignores scale: with 1.0 stored,
                // assigning 1.00 returns early, and the stored value keeps its single decimal
                // place. purchaseTax below behaves the same way.
                if (decimal.Equals(_pointValue, value)) return;
                _pointValue = value;
                OnPropertyChanged();
            }
        }

        private decimal _purchaseTax;

        /// <summary>
        /// 进项税率
        /// </summary>

        public decimal purchaseTax
        {
            get => _purchaseTax;
            set
            {
                if (decimal.Equals(_purchaseTax, value)) return;
                _purchaseTax = value;
                OnPropertyChanged();
            }
        }

        private string _pname;

        public string pname
        {
            get => _pname;
            set
            {
                if (string.Equals(_pname, value, StringComparison.Ordinal)) return;
                _pname = value;
                OnPropertyChanged();
            }
        }

        private int _ptype;

        /// <summary>
        /// 商品类型
        /// </summary>

        public int ptype
        {
            get => _ptype;
            set
            {
                if (_ptype == value) return;
                _ptype = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// -1 matches no case in the switch below, so a new model has managerType -1 and a null
        /// strmanagerType until 0, 1 or 2 is assigned.
        /// </summary>
        private int _managerType = -1;

        public int managerType
        {
            get => _managerType;
            set
            {
                if (_managerType == value) return;
                _managerType = value;
                // The managerType notification is raised before strmanagerType is updated, so a
                // managerType handler that reads strmanagerType still sees the previous label.
                OnPropertyChanged();
                // Only 0, 1 and 2 have labels; any other value leaves strmanagerType unchanged, so
                // setting 1 and then 5 keeps the label set for 1. Setting strmanagerType directly
                // never changes managerType.
                switch (value)
                {
                    case 0:
                        strmanagerType = "购销";
                        break;
                    case 1:
                        strmanagerType = "代销";
                        break;
                    case 2:
                        strmanagerType = "联营";
                        break;
                }
            }
        }

        private string _strmanagerType;

        public string strmanagerType
        {
            get => _strmanagerType;
            set
            {
                // strmanagerType has a public setter and uses the same ordinal guard. When the
                // switch assigns the label it already holds, no second notification is raised.
                if (string.Equals(_strmanagerType, value, StringComparison.Ordinal)) return;
                _strmanagerType = value;
                OnPropertyChanged();
            }
        }

        private int _psStatus;

        /// <summary>
        /// 商品状态
        /// </summary>

        public int psStatus
        {
            get => _psStatus;
            set
            {
                // psStatus, like ptype and stockFlag, accepts any int; no set of allowed status
                // values is checked here.
                if (_psStatus == value) return;
                _psStatus = value;
                OnPropertyChanged();
            }
        }
    }
}
