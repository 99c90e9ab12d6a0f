/*
 * Represents one node of a category tree with its product count, for a tree view that binds
 * selection and expansion state. Each node holds its children in an observable collection of the
 * same type, so the tree can nest to any depth. Setters notify only on real changes. Nothing here
 * keeps Childrens, IsExistsChildren and Level in step with one another.
 */
using System;
using System.ComponentModel;
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Model
{
    /// <summary>
    /// 管理端商品管理-类目统计分页模型
    /// </summary>
    public class ProductCategorySumModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// id
        /// </summary>
        public long Id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// 等级
        /// </summary>
        public int Level
        {
            get => _level;
            set
            {
                if (_level == value) return;
                _level = value;
                OnPropertyChanged(nameof(Level));
            }
        }

        /// <summary>
        /// 父级id
        /// </summary>
        public long ParentId
        {
            get => _parentId;
            set
            {
                if (_parentId == value) return;
                _parentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int Count
        {
            get => _count;
            set
            {
                if (_count == value) return;
                _count = value;
                OnPropertyChanged(nameof(Count));
            }
        }

        /// <summary>
        /// 子级类目
        /// </summary>
        public ObservableCollection<ProductCategorySumModel> Childrens
        {
            get => _childrens;
            set
            {
                // This compares references: swapping in another collection notifies, while adding
                // to the current one relies on that collection's own CollectionChanged events
                // rather than this property.
                if (Equals(_childrens, value)) return;
                _childrens = value;
                OnPropertyChanged(nameof(Childrens));
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// 节点是否展开
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        /// <summary>
        /// 是否已经存在子节点
        /// </summary>
        public bool IsExistsChildren
        {
            get => _isExistsChildren;
            set
            {
                // Stored apart from Childrens, so a node can report children before any are
                // loaded, or the reverse.
                if (_isExistsChildren == value) return;
                _isExistsChildren = value;
                OnPropertyChanged(nameof(IsExistsChildren));
            }
        }







        private long _id;
        private string _name;
        private int _level;
        private long _parentId;
        private int _count;
        /// <summary>
        /// Left null until assigned, so code that walks the tree must check for null before
        /// iterating the children.
        /// </summary>
        private ObservableCollection<ProductCategorySumModel> _childrens;
        private bool _isChecked;
        private bool _isExpanded;
        private bool _isExistsChildren;

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when a handler is attached. On an unbound node the setters
            // just store the value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
