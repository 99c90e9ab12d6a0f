/*
 * Bindable selectable item holding a string id, a display name and a check flag; each setter
 * returns early on an equal value and otherwise stores through SetProperty, which raises
 * PropertyChanged for a bound control.
 */
using Prism.Mvvm;
using System;

namespace Product.Model
{
    public class ComboxItemModel : BindableBase
    {
        private string _id;
        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get => _id;
            set
            {
                if (string.Equals(_id, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _id, value);
            }
        }

        private string _name;
        /// <summary>
        /// NAME
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _name, value);
            }
        }

        /// <summary>
        /// Selection state is held per item, so several items can be checked at once unless the
        /// owner prevents it.
        /// </summary>
        private bool _isCheck;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck
        {
            get => _isCheck;
            set
            {
                if (_isCheck == value)
                {
                    return;
                }
                SetProperty(ref _isCheck, value);
            }
        }
    }
}
