/*
 * Holds one bindable top-level entry, such as a meal or category group, that owns an observable
 * list of ChildrenInfo entries. It also carries default, visible and checked flags and a logo
 * string for the view. Every setter returns early when the value is unchanged, so bindings are
 * told only about real changes.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Cashier.Common.Model
{

    public class ClassicalInfo : BindableBase
    {
        private string _id;
        private bool isType;
        private int _showNumber;
        private bool _isDefault;
        private string _name;
        private string _pcNo;
        /// <summary>
        /// This field starts null and no constructor fills it, so readers must handle a missing
        /// child list until Childrens is assigned.
        /// </summary>
        private ObservableCollection<ChildrenInfo> childrens;
        private bool isShow;
        private bool isCkecked;
        private string logo;

        public string Id
        {
            get { return _id; }
            set
            {
                // Ordinal, case-sensitive comparison: "A1" over "a1" notifies, and null over null
                // does not.
                if (string.Equals(_id, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }
        /// <summary>
        /// true:包含餐别id false：包含大小类id
        /// </summary>
        public bool IsType
        {
            get { return isType; }
            set
            {
                // Flipping this flag does not touch Childrens, so whoever sets it must also load
                // child ids of the matching kind.
                if (isType == value)
                {
                    return;
                }

                isType = value;
                RaisePropertyChanged(nameof(IsType));
            }
        }

        public int ShowNumber
        {
            get { return _showNumber; }
            set
            {
                if (_showNumber == value)
                {
                    return;
                }

                _showNumber = value;
                RaisePropertyChanged(nameof(ShowNumber));
            }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                // Only a real true/false change raises IsDefault. Nothing here clears the flag on
                // other instances, so any rule allowing one default per list lives outside this
                // class.
                if (_isDefault == value)
                {
                    return;
                }

                _isDefault = value;
                RaisePropertyChanged(nameof(IsDefault));
            }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _name, value);
            }
        }
        /// <summary>
        /// PC机号
        /// </summary>
        public string PcNo
        {
            get { return _pcNo; }
            set
            {
                if (string.Equals(_pcNo, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _pcNo = value;
                RaisePropertyChanged(nameof(PcNo));
            }
        }
        /// <summary>
        /// 子集
        /// </summary>
        public ObservableCollection<ChildrenInfo> Childrens
        {
            get { return childrens; }
            set
            {
                // For ObservableCollection this is reference equality. Assigning a new collection
                // with the same items still notifies. Adding to or removing from the current
                // collection raises no Childrens notification, and bindings see those edits only
                // through the collection's own CollectionChanged event.
                if (Equals(childrens, value))
                {
                    return;
                }

                SetProperty(ref childrens, value);
            }
        }

        public bool IsShow
        {
            get { return isShow; }
            set
            {
                if (isShow == value)
                {
                    return;
                }

                SetProperty(ref isShow, value);
            }
        }

        public bool IsChecked
        {
            get { return isCkecked; }
            set
            {
                // The backing field isCkecked is read and written only through this property,
                // which raises the event under the name IsChecked.
                if (isCkecked == value)
                {
                    return;
                }

                isCkecked = value;
                RaisePropertyChanged(nameof(IsChecked));
            }
        }

        public string Logo
        {
            get { return logo; }
            set
            {
                // The logo is kept as plain text and compared ordinally, so a change in letter
                // case alone counts as a new value.
                if (string.Equals(logo, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                logo = value;
                RaisePropertyChanged(nameof(Logo));
            }
        }
    }
}
