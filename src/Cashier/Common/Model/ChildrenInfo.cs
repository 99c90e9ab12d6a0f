/*
 * Holds one bindable child entry of a ClassicalInfo: an id, a PC number, a display order, a name
 * and a visibility flag. Each setter returns early on an unchanged value, so bindings are told
 * only about real changes.
 */
using Prism.Mvvm;

namespace Cashier.Common.Model
{

    public class ChildrenInfo : BindableBase
    {
        private string _id;
        private string _pcNo;
        private int _showNumber;

        /// <summary>
        /// 餐别或类别id
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "a1" to "A1" raises a
                // notification, while setting null over null does not.
                if (string.Equals(_id, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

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

        public int ShowNumber
        {
            get { return _showNumber; }
            set
            {
                // Setting the same number again, for example 3 over 3, raises nothing.
                if (_showNumber == value)
                {
                    return;
                }

                _showNumber = value;
                RaisePropertyChanged(nameof(ShowNumber));
            }
        }

        private string _name;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // SetProperty compares the values again before raising its event, so an equal name
                // produces no notification on either path.
                if (string.Equals(_name, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _name, value);
            }
        }

        private bool isShow;

        public bool IsShow
        {
            get { return isShow; }
            set
            {
                // The flag starts false, so setting it false on a new instance raises no event.
                if (isShow == value)
                {
                    return;
                }

                SetProperty(ref isShow, value);
            }
        }
    }
}
