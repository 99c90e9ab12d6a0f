/*
 * Holds one product spec as edited on the POS. It has identity and audit strings, prices kept both
 * as decimals and as strings, and a derived profit rate. Each setter stores a value only when it
 * differs and then calls the inherited OnPropertyChanged with the property's name. Setting
 * salePrice, purPrice, strSalePrice or strPurPrice recomputes profitRate as (sale - purchase) /
 * sale, rounded to two places and multiplied by 100, or sets it to 100 when the sale figure is
 * zero; profitRate in turn writes strProfitRate. Each recomputation reads the other price's
 * current value, so the rate depends on the order in which prices are assigned.
 */
using Cashier.Infrastructure.Model;
using Shared.Language;
using System;

namespace Cashier.Model
{
    /// <summary>
    /// POS上新增商品规格值对象
    /// </summary>
    public class ProductSpecPosAddVosItem : BaseModel
    {
        /// <summary>
        /// Ids are held as strings here, unlike the long ids in the inventory and price-adjust
        /// models.
        /// </summary>
        string _id;
        /// <summary>
        /// 规格Id
        /// </summary>
        public string id
        {
            get { return _id; }
            set
            {
                // Uses an ordinal comparison that accepts nulls. The identity and audit properties
                // below use the same test and keep their text, dates included, without parsing.
                if (string.Equals(_id, value))
                    return;
                _id = value;
                OnPropertyChanged(nameof(id));
            }
        }


        string _tenantId;

        /// <summary>
        /// 租户id
        /// </summary>
        public string tenantId
        {
            get { return _tenantId; }
            set
            {
                if (string.Equals(_tenantId, value))
                    return;
                _tenantId = value;
                OnPropertyChanged(nameof(tenantId));
            }
        }


        string _memo;

        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            get { return _memo; }
            set
            {
                if (string.Equals(_memo, value))
                    return;
                _memo = value;
                OnPropertyChanged(nameof(memo));
            }
        }


        string _createUser;

        /// <summary>
        /// 创建人
        /// </summary>
        public string createUser
        {
            get { return _createUser; }
            set
            {
                if (string.Equals(_createUser, value))
                    return;
                _createUser = value;
                OnPropertyChanged(nameof(createUser));
            }
        }


        string _createDate;

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate
        {
            get { return _createDate; }
            set
            {
                if (string.Equals(_createDate, value))
                    return;
                _createDate = value;
                OnPropertyChanged(nameof(createDate));
            }
        }


        string _modifyUser;

        /// <summary>
        /// 修改人
        /// </summary>
        public string modifyUser
        {
            get { return _modifyUser; }
            set
            {
                if (string.Equals(_modifyUser, value))
                    return;
                _modifyUser = value;
                OnPropertyChanged(nameof(modifyUser));
            }
        }


        string _modifyDate;

        /// <summary>
        /// 修改时间
        /// </summary>
        public string modifyDate
        {
            get { return _modifyDate; }
            set
            {
                if (string.Equals(_modifyDate, value))
                    return;
                _modifyDate = value;
                OnPropertyChanged(nameof(modifyDate));
            }
        }


        string _specName;

        /// <summary>
        /// 商品规格名称
        /// </summary>
        public string specName
        {
            get { return _specName; }
            set
            {
                if (string.Equals(_specName, value))
                    return;
                _specName = value;
                OnPropertyChanged(nameof(specName));
            }
        }


        string _productId;

        /// <summary>
        /// 商品Id
        /// </summary>
        public string productId
        {
            get { return _productId; }
            set
            {
                if (string.Equals(_productId, value))
                    return;
                _productId = value;
                OnPropertyChanged(nameof(productId));
            }
        }

        /// <summary>
        /// Starts at -1 rather than 0, as do _salePrice and _vipPrice, so a first assignment of 0
        /// counts as a change and notifies. Until purPrice is set, the -1 enters the profit
        /// formula: salePrice 10 gives (10 + 1) / 10 = 1.1, so 110.
        /// </summary>
        decimal _purPrice = -1m;
        /// <summary>
        /// 进货价
        /// </summary>
        public decimal purPrice
        {
            get { return _purPrice; }
            set
            {
                // The early return also skips the profit recomputation, so assigning the current
                // price again leaves profitRate and strProfitRate untouched.
                if (_purPrice == value)
                    return;

                _purPrice = value;
                OnPropertyChanged(nameof(purPrice));

                // Reads the current decimal salePrice, not strSalePrice. A zero sale price would
                // divide by zero, so the rate is fixed at 100 instead.
                if (salePrice == 0)
                {
                    profitRate = 100;
                }
                else
                {
                    // Math.Round on a decimal rounds half to even: salePrice 8 and purPrice 7 give
                    // 1 / 8 = 0.125, which rounds to 0.12 and becomes 12. A purchase price above
                    // the sale price gives a negative rate; for example, 5 and 6 give -20.
                    profitRate = Math.Round((salePrice - value) / salePrice, 2) * 100;
                }
            }
        }


        string _strPurPrice;

        /// <summary>
        /// 原进货价
        /// </summary>
        public string strPurPrice
        {
            get { return _strPurPrice; }
            set
            {
                if (string.Equals(_strPurPrice, value))
                    return;

                _strPurPrice = value;
                OnPropertyChanged(nameof(strPurPrice));

                decimal od;
                // TryParse uses the current culture and leaves od at 0 on failure. Unparsable or
                // null text therefore counts as a purchase price of 0, and the rate becomes 100
                // for any nonzero salePrice. purPrice itself is not changed.
                decimal.TryParse(value, out od);
                if (salePrice == 0)
                {
                    profitRate = 100;
                }
                else
                {
                    profitRate = Math.Round((salePrice - od) / salePrice, 2) * 100;
                }
            }
        }


        string _strSalePrice;

        /// <summary>
        /// 原售价
        /// </summary>
        public string strSalePrice
        {
            get { return _strSalePrice; }
            set
            {
                if (string.Equals(_strSalePrice, value))
                    return;

                _strSalePrice = value;
                OnPropertyChanged(nameof(strSalePrice));

                decimal od;
                // As in strPurPrice, failed parsing yields 0, and a zero sale figure sets the rate
                // to 100 rather than dividing.
                decimal.TryParse(value, out od);
                if (od == 0)
                {
                    profitRate = 100;
                }
                else
                {
                    // Here the parsed sale text is the divisor and the decimal purPrice is the
                    // cost. salePrice is left unchanged, so the text and the decimal can disagree.
                    profitRate = Math.Round((od - purPrice) / od, 2) * 100;
                }
            }
        }

        decimal _salePrice = -1m;
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal salePrice
        {
            get { return _salePrice; }
            set
            {
                if (_salePrice == value)
                    return;

                _salePrice = value;
                OnPropertyChanged(nameof(salePrice));

                //计算利润率
                if (value == 0)
                {
                    profitRate = 100;
                }
                else
                {
                    // Uses the same formula as purPrice, with the new value as the divisor: value
                    // 10 with purPrice 6 gives 0.4, so 40.
                    profitRate = Math.Round((value - purPrice) / value, 2) * 100;
                }
            }
        }


        string _strProfitRate;
        /// <summary>
        /// 利润率
        /// </summary>
        public string strProfitRate
        {
            get { return _strProfitRate; }
            set
            {
                // strProfitRate can also be written directly, which leaves profitRate unchanged
                // and the two out of step.
                if (string.Equals(_strProfitRate, value))
                    return;
                _strProfitRate = value;
                OnPropertyChanged(nameof(strProfitRate));
            }
        }

        decimal _profitRate;

        /// <summary>
        /// 商品利润率
        /// </summary>
        public decimal profitRate
        {
            get { return _profitRate; }
            set
            {
                // Decimal equality ignores scale, so a recomputed rate equal in value to the
                // current one returns here and strProfitRate keeps its earlier text.
                if (_profitRate == value)
                    return;
                _profitRate = value;
                OnPropertyChanged(nameof(profitRate));
                // Interpolation keeps the decimal's own scale, so 12.00 becomes "12.00%". The
                // write goes through strProfitRate's setter and raises its own notification.
                strProfitRate = $"{value}%";
            }
        }

        /// <summary>
        /// Like purPrice, this starts at -1, while the mall prices and postPrice start at 0. None
        /// of these feed profitRate.
        /// </summary>
        decimal _vipPrice = -1m;
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal vipPrice
        {
            get { return _vipPrice; }
            set
            {
                if (_vipPrice == value)
                    return;

                _vipPrice = value;
                OnPropertyChanged(nameof(vipPrice));
            }
        }


        /// <summary>
        /// strVipPrice, strMallSalePrice, strMallVipPrice and strPostPrice are stored separately
        /// and never parsed into, or synced with, their decimal counterparts.
        /// </summary>
        string _strVipPrice;

        /// <summary>
        /// 原会员价
        /// </summary>
        public string strVipPrice
        {
            get { return _strVipPrice; }
            set
            {
                if (string.Equals(_strVipPrice, value))
                    return;

                _strVipPrice = value;
                OnPropertyChanged(nameof(strVipPrice));
            }
        }


        decimal _mallSalePrice;

        /// <summary>
        /// 商城销售价
        /// </summary>
        public decimal mallSalePrice
        {
            get { return _mallSalePrice; }
            set
            {
                if (_mallSalePrice == value)
                    return;

                _mallSalePrice = value;
                OnPropertyChanged(nameof(mallSalePrice));
            }
        }


        string _strMallSalePrice;

        /// <summary>
        /// 商城销售原价
        /// </summary>
        public string strMallSalePrice
        {
            get { return _strMallSalePrice; }
            set
            {
                if (string.Equals(_strMallSalePrice, value))
                    return;

                _strMallSalePrice = value;
                OnPropertyChanged(nameof(strMallSalePrice));
            }
        }


        decimal _mallVipPrice;

        /// <summary>
        /// 商城会员价
        /// </summary>
        public decimal mallVipPrice
        {
            get { return _mallVipPrice; }
            set
            {
                if (_mallVipPrice == value)
                    return;

                _mallVipPrice = value;
                OnPropertyChanged(nameof(mallVipPrice));
            }
        }


        string _strMallVipPrice;

        /// <summary>
        /// 商城会员原价
        /// </summary>
        public string strMallVipPrice
        {
            get { return _strMallVipPrice; }
            set
            {
                if (string.Equals(_strMallVipPrice, value))
                    return;

                _strMallVipPrice = value;
                OnPropertyChanged(nameof(strMallVipPrice));
            }
        }


        int _psStatus;

        /// <summary>
        /// 状态值，默认启用
        /// 0停用，1启用，2删除
        /// </summary>
        public int psStatus
        {
            get { return _psStatus; }
            set
            {
                if (_psStatus == value)
                    return;

                _psStatus = value;
                OnPropertyChanged(nameof(psStatus));
            }
        }


        int _defaultType;

        /// <summary>
        /// 是否是默认规格 0不是，1是
        /// </summary>
        public int defaultType
        {
            get { return _defaultType; }
            set
            {
                if (_defaultType == value)
                    return;

                _defaultType = value;
                OnPropertyChanged(nameof(defaultType));
            }
        }


        /// <summary>
        /// Stored as given, with no link to the sale prices or the profit rate.
        /// </summary>
        decimal _postPrice;

        /// <summary>
        /// 邮费
        /// </summary>
        public decimal postPrice
        {
            get { return _postPrice; }
            set
            {
                if (_postPrice == value)
                    return;

                _postPrice = value;
                OnPropertyChanged(nameof(postPrice));
            }
        }


        string _strPostPrice;

        /// <summary>
        /// 原邮费设置
        /// </summary>
        public string strPostPrice
        {
            get { return _strPostPrice; }
            set
            {
                if (string.Equals(_strPostPrice, value))
                    return;

                _strPostPrice = value;
                OnPropertyChanged(nameof(strPostPrice));
            }
        }

    }
}
