/*
 * A bindable tree node: each setter stores a new value only when it differs from the current one,
 * then raises PropertyChanged with that property's name. This means bound views refresh once per
 * real change and not on repeated assignments. Children holds nodes of the same type, so instances
 * nest into a tree of any depth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Product.Controls.Controls
{
    public class CoolType : INotifyPropertyChanged
    {
        private string id;
        private string name;
        private bool title;
        private List<CoolType> _children;

        public string Id
        {
            get { return id; }
            set
            {
                // Ordinal comparison is case-sensitive, so "a" replaced by "A" counts as a change
                // and raises the event, while null replaced by null does not.
                if (string.Equals(id, value, StringComparison.Ordinal))
                {
                    return;
                }

                id = value;
                this.OnPropertyChanged("Id");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                this.OnPropertyChanged("Name");
            }
        }
        public bool Title
        {
            get { return title; }
            set
            {
                if (title == value)
                {
                    return;
                }

                title = value;
                this.OnPropertyChanged("Title");
            }
        }

        private bool _isChecked;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// Both Visibility flags start as Hidden, which in WPF keeps the element's layout space,
        /// unlike Collapsed.
        /// </summary>
        private Visibility display = System.Windows.Visibility.Hidden;
        /// <summary>
        /// 显示/隐藏
        /// </summary>
        public Visibility ShowSecond
        {
            get { return display; }
            set
            {
                if (display == value)
                {
                    return;
                }

                display = value;
                this.OnPropertyChanged("ShowSecond");
            }
        }
        private Visibility _buttonDisplay = System.Windows.Visibility.Hidden;
        public Visibility ShowButton
        {
            get { return _buttonDisplay; }
            set
            {
                if (_buttonDisplay == value)
                {
                    return;
                }

                _buttonDisplay = value;
                this.OnPropertyChanged("ShowButton");
            }
        }

        public List<CoolType> Children
        {
            get { return _children; }
            set
            {
                // This is object.Equals, and List does not override equality, so only the same
                // list instance is skipped. Assigning a new list with identical items still raises
                // Children, while adding to or removing from the current list raises nothing.
                if (Equals(_children, value))
                {
                    return;
                }

                _children = value;
                this.OnPropertyChanged("Children");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property name exactly, or bindings on that property will
        /// not refresh.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
