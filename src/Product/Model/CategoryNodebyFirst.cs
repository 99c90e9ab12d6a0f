/*
 * Groups category nodes under the leading-character label in FirstChar. Nodes is an
 * ObservableCollection, so items added to or removed from it reach a bound view without
 * reassigning the property, while replacing the whole collection raises a Nodes change.
 */
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace Product.Model
{
    public class CategoryNodebyFirst : BindableBase
    {
        private string firstChar;

        /// <summary>
        /// 节点首名称
        /// </summary>
        public string FirstChar
        {
            get => firstChar;
            set
            {
                if (string.Equals(firstChar, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref firstChar, value);
            }
        }

        private ObservableCollection<CategoryNode> _nodes;

        /// <summary>
        /// 节点集合
        /// </summary>
        public ObservableCollection<CategoryNode> Nodes
        {
            get => _nodes;
            set
            {
                if (Equals(_nodes, value))
                {
                    return;
                }

                SetProperty(ref _nodes, value);
            }
        }

    }
}
