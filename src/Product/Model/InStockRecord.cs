/*
 * Describes one stock-check record and its product lines for display, raising PropertyChanged by
 * hand from each setter. Counts and money such as Total, TotalPrice and SumTotal are kept as text,
 * so any number formatting happens before they are assigned. Every setter returns early when the
 * new value equals the stored one, so a bound view gets one notification per real change. The item
 * list starts empty, and the items themselves raise no notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PropertyChanged;

namespace Product.Model
{
    /// <summary>
    /// 盘点 模型 
    /// </summary>
    public class InStockRecord : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a view subscribes; OnPropertyChanged checks for that before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 操作Id
        /// </summary>
        public long? Id
        {
            get => _id;
            set
            {
                // Equals boxes both nullable values, so two nulls match and raise nothing, while
                // going from null to 0 counts as a change.
                if (Equals(_id, value)) return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public string OperateTime
        {
            get => _operateTime;
            set
            {
                // The comparison is ordinal, so "10" and "10.0" are different strings and both
                // raise a change, even though they show the same amount.
                if (string.Equals(_operateTime, value, StringComparison.Ordinal)) return;
                _operateTime = value;
                OnPropertyChanged(nameof(OperateTime));
            }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string CreateUser
        {
            get => _createUser;
            set
            {
                if (string.Equals(_createUser, value, StringComparison.Ordinal)) return;
                _createUser = value;
                OnPropertyChanged(nameof(CreateUser));
            }
        }

        /// <summary>
        /// 盘点单号
        /// </summary>
        public string CheckNo
        {
            get => _checkNo;
            set
            {
                if (string.Equals(_checkNo, value, StringComparison.Ordinal)) return;
                _checkNo = value;
                OnPropertyChanged(nameof(CheckNo));
            }
        }


        /// <summary>
        /// 盘点类型
        /// </summary>
        public string CheckTypeConvert
        {
            get => _checkTypeConvert;
            set
            {
                if (string.Equals(_checkTypeConvert, value, StringComparison.Ordinal)) return;
                _checkTypeConvert = value;
                OnPropertyChanged(nameof(CheckTypeConvert));
            }
        }

        /// <summary>
        /// 盘点原因
        /// </summary>
        public string Reason
        {
            get => _reason;
            set
            {
                if (string.Equals(_reason, value, StringComparison.Ordinal)) return;
                _reason = value;
                OnPropertyChanged(nameof(Reason));
            }
        }


        /// <summary>
        /// 盘点商品总数量
        /// </summary>
        public string Total
        {
            get => _total;
            set
            {
                if (string.Equals(_total, value, StringComparison.Ordinal)) return;
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }

        /// <summary>
        /// 盘点总金额
        /// </summary>
        public string TotalPrice
        {
            get => _totalPrice;
            set
            {
                if (string.Equals(_totalPrice, value, StringComparison.Ordinal)) return;
                _totalPrice = value;
                OnPropertyChanged(nameof(TotalPrice));
            }
        }

        /// <summary>
        /// 是否显示总数
        /// </summary>
        public bool IsShowTotalNum
        {
            get => _isShowTotalNum;
            set
            {
                if (_isShowTotalNum == value) return;
                _isShowTotalNum = value;
                OnPropertyChanged(nameof(IsShowTotalNum));
            }
        }

        /// <summary>
        /// 盘点商品明细
        /// </summary>
        public List<InStockRecordItem> InStockRecordItemList
        {
            get => _inStockRecordItemList;
            set
            {
                // Equals compares list references. Assigning a new list with the same items still
                // notifies, while adding to or removing from the current list notifies nothing, so
                // a view refreshes the details only when a different list is assigned.
                if (Equals(_inStockRecordItemList, value)) return;
                _inStockRecordItemList = value;
                OnPropertyChanged(nameof(InStockRecordItemList));
            }
        }

        /// <summary>
        /// 盘点品类数量
        /// </summary>
        public string ProductCategoryNum
        {
            get => _productCategoryNum;
            set
            {
                if (string.Equals(_productCategoryNum, value, StringComparison.Ordinal)) return;
                _productCategoryNum = value;
                OnPropertyChanged(nameof(ProductCategoryNum));
            }
        }

        /// <summary>
        /// 合计
        /// 实际盘点总数
        /// </summary>
        public string SumTotal
        {
            get => _sumTotal;
            set
            {
                if (string.Equals(_sumTotal, value, StringComparison.Ordinal)) return;
                _sumTotal = value;
                OnPropertyChanged(nameof(SumTotal));
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck
        {
            get => _isCheck;
            set
            {
                if (_isCheck == value) return;
                _isCheck = value;
                OnPropertyChanged(nameof(IsCheck));
            }
        }

        private long? _id;
        private string _operateTime;
        private string _createUser;
        private string _checkNo;
        private string _checkTypeConvert;
        private string _reason;
        private string _total;
        private string _totalPrice;
        private bool _isShowTotalNum;
        /// <summary>
        /// Starts as an empty list, so readers see zero items rather than null until the setter is
        /// given null.
        /// </summary>
        private List<InStockRecordItem> _inStockRecordItemList = new List<InStockRecordItem>();
        private string _productCategoryNum;
        private string _sumTotal;
        private bool _isCheck;

        protected void OnPropertyChanged(string propertyName)
        {
            // Each setter passes its name through nameof, so renaming a property keeps the event
            // name in step.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 商品信息明细
    /// </summary>
    public class InStockRecordItem
    {
        /// <summary>
        /// These are plain auto-properties, so changing a quantity or name on an existing item
        /// raises no event and a row already shown does not refresh by itself.
        /// </summary>
        public string CheckAfterQuantity { get; set; }

        public string ProductName { get; set; }
    }
}
