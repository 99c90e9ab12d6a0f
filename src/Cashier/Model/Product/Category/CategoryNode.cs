/*
 * Represents a top-level category node with a name, an id, a product count and child nodes, and
 * notifies bindings through Prism's BindableBase.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Product.Category
{
    /// <summary>
    /// 分类树(大类)
    /// </summary>
    public class CategoryNode : BindableBase
    {
        private string nodeName;
        public string NodeName
        {
            get => nodeName;
            set
            {
                // Prism's SetProperty already skips equal values, so this check only returns
                // earlier.
                if (string.Equals(nodeName, value)) return;
                SetProperty(ref nodeName, value);
            }
        }
        private List<CategoryNode> childNodes;
        public List<CategoryNode> ChildNodes
        {
            get => childNodes;
            set
            {
                if (Equals(childNodes, value)) return;
                SetProperty(ref childNodes, value);
                // ShowChildNode has no backing field, so each of its two inputs raises its change
                // here after storing. Adding children to the current list in place raises nothing.
                RaisePropertyChanged(nameof(ShowChildNode));
            }
        }
        private long? nodeId;
        public long? NodeId
        {
            get => nodeId;
            set
            {
                if (Equals(nodeId, value)) return;
                SetProperty(ref nodeId, value);
                RaisePropertyChanged(nameof(ShowChildNode));
            }
        }
        /// <summary>
        /// 分类商品数量
        /// </summary>

        private int nodeValue;
        public int NodeValue
        {
            get => nodeValue;
            set
            {
                if (nodeValue == value) return;
                // Unlike the other setters, this one writes the field and raises the change by
                // hand, with the same result as SetProperty.
                nodeValue = value;
                RaisePropertyChanged(nameof(NodeValue));
            }
        }

        /// <summary>
        /// 大分类下是否显示子节点(NodeId>0 并且子节点不为空)
        /// </summary>
        public bool ShowChildNode => NodeId.ToLong() > 0 && ChildNodes.IsNotNullAndEmpty();
    }
}
