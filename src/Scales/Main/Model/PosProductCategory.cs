/*
 * Bindable category node that holds the category's record fields plus view state (checked,
 * expanded, child display, AI button) and an optional list of child categories, so categories can
 * form a tree. Every setter compares the new value with its backing field and returns early when
 * they are equal. Otherwise it stores the value and raises PropertyChanged through the base class,
 * passing the property's name as a literal string.
 */
using System.Collections.Generic;
using Infrastructure.DTO.Category;
using Scales.Main.Model.NotifyBase;

namespace Scales.Main.Model
{
    /// <summary>
    /// No property validates its input, so any number or string, including null, is stored and
    /// announced.
    /// </summary>
    public class PosProductCategory : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are written only by their own setters, which keeps every stored change
        /// paired with exactly one notification.
        /// </summary>
        private long _Id;

        public long Id
        {
            get { return _Id; }
            set
            {
                // Equal values return before any notification, so re-assigning the same Id during
                // a refresh does not make bound views update.
                if (_Id == value)
                    return;
                _Id = value;
                // The name is a literal string; renaming the property without changing it would
                // leave bindings listening for a name that is never raised.
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// TenantId and StoreId are plain longs with 0 as the unset default; nothing here ties them
        /// to Id.
        /// </summary>
        private long _TenantId;
        /// <summary>
        /// 租户ID
        /// </summary>
        public long TenantId
        {
            get { return _TenantId; }
            set
            {
                if (_TenantId == value)
                    return;
                _TenantId = value;
                OnPropertyChanged("TenantId");
            }
        }
        private string _CreateUser;
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUser
        {
            get { return _CreateUser; }
            set
            {
                // String setters use ordinary string equality: null and an empty string count as
                // different, so switching between them raises a change.
                if (_CreateUser == value)
                    return;
                _CreateUser = value;
                OnPropertyChanged("CreateUser");
            }
        }
        private System.DateTime _CreateDate;
        /// <summary>
        /// 创建时间
        /// </summary>
        public System.DateTime CreateDate
        {
            get { return _CreateDate; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // (local or UTC) counts as unchanged and is not stored; the default is
                // DateTime.MinValue.
                if (_CreateDate == value)
                    return;
                _CreateDate = value;
                OnPropertyChanged("CreateDate");
            }
        }
        private string _ModifyUser;
        /// <summary>
        /// 更新人
        /// </summary>
        public string ModifyUser
        {
            get { return _ModifyUser; }
            set
            {
                if (_ModifyUser == value)
                    return;
                _ModifyUser = value;
                OnPropertyChanged("ModifyUser");
            }
        }
        private System.DateTime _ModifyDate;
        /// <summary>
        /// 更新时间
        /// </summary>
        public System.DateTime ModifyDate
        {
            get { return _ModifyDate; }
            set
            {
                // Like CreateDate, ModifyDate only stores and announces a value whose ticks differ
                // from the current one.
                if (_ModifyDate == value)
                    return;
                _ModifyDate = value;
                OnPropertyChanged("ModifyDate");
            }
        }
        private string _Version;
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version
        {
            get { return _Version; }
            set
            {
                if (_Version == value)
                    return;
                _Version = value;
                OnPropertyChanged("Version");
            }
        }
        private int _Source;
        /// <summary>
        /// 数据来源 1-总部，2-服务中心，3-门店
        /// </summary>
        public int Source
        {
            get { return _Source; }
            set
            {
                // Any int is accepted; a code outside those listed above is stored and announced
                // like any other.
                if (_Source == value)
                    return;
                _Source = value;
                OnPropertyChanged("Source");
            }
        }
        private long _StoreId;
        /// <summary>
        /// 门店ID
        /// </summary>
        public long StoreId
        {
            get { return _StoreId; }
            set
            {
                if (_StoreId == value)
                    return;
                _StoreId = value;
                OnPropertyChanged("StoreId");
            }
        }
        private long _parentId;
        /// <summary>
        /// 上级分类ID
        /// </summary>
        public long ParentId
        {
            get { return _parentId; }
            set
            {
                if (_parentId == value)
                    return;
                _parentId = value;
                OnPropertyChanged("ParentId");
            }
        }
        private string _categoryPath;
        /// <summary>
        /// 上级分类id路径
        /// </summary>
        [System.Obsolete]
        public string CategoryPath
        {
            // Marked Obsolete, so code that reads or writes CategoryPath gets a compiler warning.
            get { return _categoryPath; }
            set
            {
                if (_categoryPath == value)
                    return;
                _categoryPath = value;
                OnPropertyChanged("CategoryPath");
            }
        }
        private int _PcType;
        /// <summary>
        /// 分类类型1.商品分类 2.服务分类
        /// </summary>
        public int PcType
        {
            get { return _PcType; }
            set
            {
                // PcType and BuiltIn hold their codes as plain ints; the delete restriction
                // described for BuiltIn is not enforced in this class.
                if (_PcType == value)
                    return;
                _PcType = value;
                OnPropertyChanged("PcType");
            }
        }
        private int _BuiltIn;
        /// <summary>
        /// 是否内置(1+-是，2-否) 内置的不允许删除
        /// </summary>
        public int BuiltIn
        {
            get { return _BuiltIn; }
            set
            {
                if (_BuiltIn == value)
                    return;
                _BuiltIn = value;
                OnPropertyChanged("BuiltIn");
            }
        }
        private string _PcName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string PcName
        {
            get { return _PcName; }
            set
            {
                if (_PcName == value)
                    return;
                _PcName = value;
                OnPropertyChanged("PcName");
            }
        }
        private string _PcNo;
        /// <summary>
        /// 分类拼音代码
        /// </summary>
        public string PcNo
        {
            get { return _PcNo; }
            set
            {
                if (_PcNo == value)
                    return;
                _PcNo = value;
                OnPropertyChanged("PcNo");
            }
        }
        private long _PcLevel;
        /// <summary>
        /// 层级编码（一个tree）
        /// </summary>
        public long PcLevel
        {
            get { return _PcLevel; }
            set
            {
                if (_PcLevel == value)
                    return;
                _PcLevel = value;
                OnPropertyChanged("PcLevel");
            }
        }
        private int _ReturnRate;
        /// <summary>
        /// 退货比率
        /// </summary>
        public int ReturnRate
        {
            get { return _ReturnRate; }
            set
            {
                // ReturnRate takes any int, negatives included, with no range check.
                if (_ReturnRate == value)
                    return;
                _ReturnRate = value;
                OnPropertyChanged("ReturnRate");
            }
        }
        private string _English;
        /// <summary>
        /// 英文名称
        /// </summary>
        public string English
        {
            get { return _English; }
            set
            {
                if (_English == value)
                    return;
                _English = value;
                OnPropertyChanged("English");
            }
        }
        private int _ShowNumber;
        /// <summary>
        /// 显示编号
        /// </summary>
        public int ShowNumber
        {
            get { return _ShowNumber; }
            set
            {
                if (_ShowNumber == value)
                    return;
                _ShowNumber = value;
                OnPropertyChanged("ShowNumber");
            }
        }
        private string _Memo;
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
        {
            get { return _Memo; }
            set
            {
                if (_Memo == value)
                    return;
                _Memo = value;
                OnPropertyChanged("Memo");
            }
        }
        private string _OuterCategoryId;
        /// <summary>
        /// 团子资源ID，商品资源中的商品库ID
        /// </summary>
        public string OuterCategoryId
        {
            get { return _OuterCategoryId; }
            set
            {
                if (_OuterCategoryId == value)
                    return;
                _OuterCategoryId = value;
                OnPropertyChanged("OuterCategoryId");
            }
        }
        private int _DataStatus;
        /// <summary>
        /// 数据状态 0 正常； 1 删除
        /// </summary>
        public int DataStatus
        {
            get { return _DataStatus; }
            set
            {
                // DataStatus is only a stored int; setting it to 1 does not remove this node from
                // any parent's ChildNodes.
                if (_DataStatus == value)
                    return;
                _DataStatus = value;
                OnPropertyChanged("DataStatus");
            }
        }

        /// <summary>
        /// View state rather than record data: IsChecked, IsDisplayChild, IsExpanded,
        /// IsShowSubCategory and IsAiButtonVisible hold only what the UI sets, and none of their
        /// setters changes or announces another property.
        /// </summary>
        private bool isChecked;
        /// <summary>
        /// 分类是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        private string _Logo;
        /// <summary>
        /// 背景图标
        /// </summary>

        public string Logo
        {
            get { return _Logo; }
            set
            {
                if (_Logo == value)
                    return;
                _Logo = value;
                OnPropertyChanged("Logo");
            }
        }

        private bool _IsDisplayChild;
        /// <summary>
        /// 是否显示子节点
        /// </summary>
        public bool IsDisplayChild
        {
            get { return _IsDisplayChild; }
            set
            {
                if (_IsDisplayChild == value)
                    return;
                _IsDisplayChild = value;
                OnPropertyChanged("IsDisplayChild");
            }
        }

        private bool _IsExpanded;
        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                if (_IsExpanded == value)
                    return;
                _IsExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Child categories for the tree; null until a list is assigned.
        /// </summary>
        private List<PosProductCategory> _ChildNodes;
        /// <summary>
        /// 子节点
        /// </summary>
        public List<PosProductCategory> ChildNodes
        {
            get { return _ChildNodes; }
            set
            {
                // Equals on two lists compares references, so assigning a new list raises a change
                // even when its items are identical. Adding to or removing from the current list
                // raises nothing, so a view bound to it is not told.
                if (Equals(_ChildNodes, value))
                    return;
                _ChildNodes = value;
                OnPropertyChanged("ChildNodes");
            }
        }

        private bool _IsShowSubCategory;
        /// <summary>
        /// 是否显示子分类商品
        /// </summary>
        public bool IsShowSubCategory
        {
            get { return _IsShowSubCategory; }
            set
            {
                if (_IsShowSubCategory == value)
                    return;
                _IsShowSubCategory = value;
                OnPropertyChanged("IsShowSubCategory");
            }
        }

        private bool _isAiButtonVisible;

        /// <summary>
        /// ai可见
        /// </summary>
        public bool IsAiButtonVisible
        {
            get { return _isAiButtonVisible; }
            set
            {
                if (_isAiButtonVisible == value)
                    return;
                _isAiButtonVisible = value;
                OnPropertyChanged("IsAiButtonVisible");
            }
        }


        private ProductEnumType _ProductEnumType;

        /// <summary>
        /// pos
        /// </summary>
        public ProductEnumType ProductEnumType
        {
            get { return _ProductEnumType; }
            set
            {
                // Enum comparison checks the underlying value, so only a different member raises
                // ProductEnumType; the default is the member with value 0.
                if (_ProductEnumType == value)
                    return;
                _ProductEnumType = value;
                OnPropertyChanged("ProductEnumType");
            }
        }
    }
}
