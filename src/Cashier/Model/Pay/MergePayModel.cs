/*
 * Bindable row for one payment entry, built on ModelBase, where most setters compare first and
 * notify only when the value differs. Amount is the gated property. An optional IsWriteAllowFunc
 * may veto the new text, and an accepted change then invokes AmountChanged so the owner is told.
 * LostFocus only forwards to LostFocusChanged. Both callbacks and the veto are supplied from
 * outside, and while they are null writes are allowed and notifications are skipped.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Cashier.Model.InpcBase;
using Infrastructure;
using Member.Share.Models;
using Prism.Commands;

namespace Cashier.Model.Pay;

public class MergePayModel : ModelBase
{
    /// <summary>
    /// Invoked after Amount accepts a new value; while null, accepted changes reach no one.
    /// </summary>
    private Action _amountChanged;

    /// <summary>
    /// Run by LostFocus; while null, LostFocus does nothing.
    /// </summary>
    private Action _lostFocusChanged;

    /// <summary>
    /// A public field, so assigning it raises no notification. It receives the proposed Amount text
    /// and this model, and returning false discards the write without any event. Null allows every
    /// write.
    /// </summary>
    public Func<string, MergePayModel, bool> IsWriteAllowFunc;

    private string _title;

    private string _pmsign;

    private bool _isMember;

    private decimal _memberBalance;

    private string _amount;

    /// <summary>
    /// A field rather than a property, so WPF bindings cannot target it and changes to it raise no
    /// notification.
    /// </summary>
    public PmSignType PmSignType;

    private ICommand _memberDetailCmd;

    private SymeDorPayMode _posPayMode;

    private DelegateCommand<object> _deleteItemCmd;

    private PayTypeModel _payTypeModel;

    private MemberDetail _memberInfo;

    private bool _isSelect;

    /// <summary>
    /// Starts as an empty collection, so reads need no null check unless a caller assigns null.
    /// </summary>
    private ObservableCollection<GroupVoucherInfo> _groupVoucherList = new ObservableCollection<GroupVoucherInfo>();

    private bool _isShowGrouVoucherInfo;

    /// <summary>
    /// 通知结算值已更改
    /// </summary>
    public Action AmountChanged
    {
        get
        {
            return _amountChanged;
        }
        set
        {
            // object.Equals on delegates compares method and target, so reassigning the same
            // handler is a no-op.
            if (!object.Equals(_amountChanged, value))
            {
                _amountChanged = value;
                OnPropertyChanged("AmountChanged");
            }
        }
    }

    public Action LostFocusChanged
    {
        get
        {
            return _lostFocusChanged;
        }
        set
        {
            if (!object.Equals(_lostFocusChanged, value))
            {
                _lostFocusChanged = value;
                OnPropertyChanged("LostFocusChanged");
            }
        }
    }

    /// <summary>
    /// 支付方式标题
    /// </summary>
    public string Title
    {
        get
        {
            return _title;
        }
        set
        {
            // Ordinal comparison: a change only in letter case still counts as a change and
            // notifies.
            if (!string.Equals(_title, value, StringComparison.Ordinal))
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }
    }

    /// <summary>
    /// 支付类型的包含信息
    /// </summary>
    public string Pmsign
    {
        get
        {
            return _pmsign;
        }
        set
        {
            if (!string.Equals(_pmsign, value, StringComparison.Ordinal))
            {
                _pmsign = value;
                OnPropertyChanged("Pmsign");
            }
        }
    }

    /// <summary>
    /// 是否注册会员使用（true、false）
    /// </summary>
    public bool IsMember
    {
        get
        {
            return _isMember;
        }
        set
        {
            if (_isMember != value)
            {
                _isMember = value;
                OnPropertyChanged("IsMember");
            }
        }
    }

    /// <summary>
    /// 会员余额
    /// </summary>
    public decimal MemberBalance
    {
        get
        {
            return _memberBalance;
        }
        set
        {
            // decimal.Equals ignores scale, so moving from 1.0m to 1.00m counts as equal and
            // raises nothing.
            if (!decimal.Equals(_memberBalance, value))
            {
                _memberBalance = value;
                OnPropertyChanged("MemberBalance");
            }
        }
    }

    /// <summary>
    /// 结算金额
    /// </summary>
    public string Amount
    {
        get
        {
            return _amount;
        }
        set
        {
            // Exits before the veto and AmountChanged run. For example, writing "10" over "10"
            // does nothing, but "10.0" over "10" differs ordinally and goes on.
            if (string.Equals(_amount, value, StringComparison.Ordinal))
            {
                return;
            }

            // The veto sees the raw text before it is stored and may inspect this model's other
            // state. If it returns false for "abc" while the value is "12", _amount stays "12" and
            // no event fires.
            if (IsWriteAllowFunc == null || IsWriteAllowFunc(value, this))
            {
                // AmountChanged runs only when SetProperty returns true, and only after that call
                // has been made.
                if (SetProperty(ref _amount, value))
                {
                    AmountChanged?.Invoke();
                }
            }
        }
    }

    /// <summary>
    /// 查看会员详情命令
    /// </summary>
    public ICommand MemberDetailCmd
    {
        get
        {
            return _memberDetailCmd;
        }
        set
        {
            if (!object.Equals(_memberDetailCmd, value))
            {
                _memberDetailCmd = value;
                OnPropertyChanged("MemberDetailCmd");
            }
        }
    }

    /// <summary>
    /// ClassType
    /// </summary>
    public SymeDorPayMode PosPayMode
    {
        get
        {
            return _posPayMode;
        }
        set
        {
            // object.Equals defers to SymeDorPayMode's equality, so an equal but distinct instance
            // is not stored.
            if (!object.Equals(_posPayMode, value))
            {
                _posPayMode = value;
                OnPropertyChanged("PosPayMode");
            }
        }
    }

    public DelegateCommand<object> DeleteItemCmd
    {
        get
        {
            return _deleteItemCmd;
        }
        set
        {
            if (!object.Equals(_deleteItemCmd, value))
            {
                _deleteItemCmd = value;
                OnPropertyChanged("DeleteItemCmd");
            }
        }
    }

    public PayTypeModel PayTypeModel
    {
        get
        {
            return _payTypeModel;
        }
        set
        {
            if (!object.Equals(_payTypeModel, value))
            {
                _payTypeModel = value;
                OnPropertyChanged("PayTypeModel");
            }
        }
    }

    /// <summary>
    /// 会员基础信息
    /// </summary>
    public MemberDetail MemberInfo
    {
        get
        {
            return _memberInfo;
        }
        set
        {
            if (!object.Equals(_memberInfo, value))
            {
                _memberInfo = value;
                OnPropertyChanged("MemberInfo");
            }
        }
    }

    public bool IsSelect
    {
        get
        {
            return _isSelect;
        }
        set
        {
            if (_isSelect != value)
            {
                _isSelect = value;
                OnPropertyChanged("IsSelect");
            }
        }
    }

    /// <summary>
    /// 用于记录多张券的核销码和金额信息
    /// </summary>
    public ObservableCollection<GroupVoucherInfo> GroupVoucherList
    {
        get
        {
            return _groupVoucherList;
        }
        set
        {
            // Replacing the collection notifies; adding or removing items on the same instance
            // relies on ObservableCollection's own events instead.
            if (!object.Equals(_groupVoucherList, value))
            {
                SetProperty(ref _groupVoucherList, value);
            }
        }
    }

    public bool IsShowGrouVoucherInfo
    {
        get
        {
            return _isShowGrouVoucherInfo;
        }
        set
        {
            if (_isShowGrouVoucherInfo != value)
            {
                SetProperty(ref _isShowGrouVoucherInfo, value);
            }
        }
    }

    /// <summary>
    /// Only forwards; whatever reacts to focus loss lives in the delegate assigned to
    /// LostFocusChanged.
    /// </summary>
    public void LostFocus()
    {
        LostFocusChanged?.Invoke();
    }
}
