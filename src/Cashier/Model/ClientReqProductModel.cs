/*
 * Holds a set of product-query values as bindable properties on BaseModel: paging (pageNum,
 * pageSize), sorting (orderColumn, isAsc), a search text and several ids. Every property uses one
 * pattern. A private backing field holds the value and the getter returns it. The setter ignores
 * an equal value; otherwise it stores the new one and calls the inherited OnPropertyChanged. No
 * property reads or changes another, so fields can be set in any order, and the numeric and bool
 * fields stay at zero or false until assigned.
 */
using Cashier.Infrastructure.Model;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Cashier.Model
{
    /// <summary>
    /// IDE1006 is suppressed so the lowercase property names can stay as they are without
    /// naming-style warnings from the analyzer.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "ignore")]
    public class ClientReqProductModel : BaseModel
    {


        private string _barCode;

        public string barCode
        {
            get => _barCode;
            set
            {
                // Ordinal comparison is case-sensitive and culture-free, so "ab" to "AB" counts as
                // a change and notifies. Null to null does not count as a change, but null to an
                // empty string does.
                if (string.Equals(_barCode, value, StringComparison.Ordinal)) return;
                _barCode = value;
                OnPropertyChanged();
            }
        }

        private long _categoryId;

        public long categoryId
        {
            get => _categoryId;
            set
            {
                // The early return on an equal value means reassigning the same id raises no
                // change notification; every numeric and bool setter below uses the same guard.
                if (_categoryId == value) return;
                _categoryId = value;
                OnPropertyChanged();
            }
        }

        private string _createDate;

        public string createDate
        {
            get => _createDate;
            set
            {
                if (string.Equals(_createDate, value, StringComparison.Ordinal)) return;
                _createDate = value;
                OnPropertyChanged();
            }
        }

        private string _createUser;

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

        private long _id;

        public long id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged();
            }
        }

        private bool _isAsc;

        public bool isAsc
        {
            get => _isAsc;
            set
            {
                if (_isAsc == value) return;
                _isAsc = value;
                OnPropertyChanged();
            }
        }

        private string _memo;

        public string memo
        {
            get => _memo;
            set
            {
                if (string.Equals(_memo, value, StringComparison.Ordinal)) return;
                _memo = value;
                OnPropertyChanged();
            }
        }

        private string _modifyDate;

        public string modifyDate
        {
            get => _modifyDate;
            set
            {
                if (string.Equals(_modifyDate, value, StringComparison.Ordinal)) return;
                _modifyDate = value;
                OnPropertyChanged();
            }
        }

        private string _modifyUser;

        public string modifyUser
        {
            get => _modifyUser;
            set
            {
                if (string.Equals(_modifyUser, value, StringComparison.Ordinal)) return;
                _modifyUser = value;
                OnPropertyChanged();
            }
        }

        private string _orderColumn;

        public string orderColumn
        {
            get => _orderColumn;
            set
            {
                if (string.Equals(_orderColumn, value, StringComparison.Ordinal)) return;
                _orderColumn = value;
                OnPropertyChanged();
            }
        }

        private int _pageNum;

        public int pageNum
        {
            get => _pageNum;
            set
            {
                // pageNum and pageSize start at 0 and accept any int, including zero or negative
                // values; no range is enforced here.
                if (_pageNum == value) return;
                _pageNum = value;
                OnPropertyChanged();
            }
        }

        private int _pageSize;

        public int pageSize
        {
            get => _pageSize;
            set
            {
                if (_pageSize == value) return;
                _pageSize = value;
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

        private string _searchValue;

        public string searchValue
        {
            get => _searchValue;
            set
            {
                if (string.Equals(_searchValue, value, StringComparison.Ordinal)) return;
                _searchValue = value;
                OnPropertyChanged();
            }
        }

        private bool _storeType;

        public bool storeType
        {
            get => _storeType;
            set
            {
                // storeType is a bool, so it has only two states and stays false until a value is
                // assigned.
                if (_storeType == value) return;
                _storeType = value;
                OnPropertyChanged();
            }
        }

        private long _tenantId;

        public long tenantId
        {
            get => _tenantId;
            set
            {
                if (_tenantId == value) return;
                _tenantId = value;
                OnPropertyChanged();
            }
        }

        private long _warehouseId;

        public long warehouseId
        {
            get => _warehouseId;
            set
            {
                // Like tenantId, warehouseId stays 0 when never set, so a 0 here cannot be told
                // apart from an unassigned value.
                if (_warehouseId == value) return;
                _warehouseId = value;
                OnPropertyChanged();
            }
        }
    }
}
