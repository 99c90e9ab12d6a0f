/*
 * Groups CategoryNode items under one FirstChar string for binding. Both setters skip unchanged
 * values and store through Prism's SetProperty.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Cashier.Model.Product.Category
{
    /// <summary>
    /// 分类树(中类)
    /// </summary>
    public class CategoryNodebyFirst : BindableBase
    {
        private string firstChar;
        public string FirstChar
        {
            get => firstChar;
            set
            {
                if (string.Equals(firstChar, value)) return;
                SetProperty(ref firstChar, value);
            }
        }
        private ObservableCollection<CategoryNode> _nodes;
        /// <summary>
        /// Replacing the collection notifies Nodes. Adding or removing items raises the
        /// ObservableCollection's own CollectionChanged instead.
        /// </summary>
        public ObservableCollection<CategoryNode> Nodes
        {
            get => _nodes;
            set
            {
                if (Equals(_nodes, value)) return;
                SetProperty(ref _nodes, value);
            }
        }
    }
}
