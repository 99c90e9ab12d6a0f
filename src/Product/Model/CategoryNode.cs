/*
 * Bindable node of a category tree with a name, an optional numeric id and parent id, a value and
 * a list of child nodes. ShowChildNode is computed from NodeId and ChildNodes, so their setters
 * raise an extra change notification for it and a bound view re-reads it whenever either one is
 * replaced.
 */
using System;
using System.Collections.Generic;
using Prism.Mvvm;

namespace Product.Model
{
    /// <summary>
    /// 分类树节点
    /// </summary>
    public class CategoryNode : BindableBase
    {
        private string nodeName;

        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            get => nodeName;
            set
            {
                if (string.Equals(nodeName, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref nodeName, value);
            }
        }

        private List<CategoryNode> childNodes;

        /// <summary>
        /// 子节点
        /// </summary>
        public List<CategoryNode> ChildNodes
        {
            get => childNodes;
            set
            {
                if (Equals(childNodes, value))
                {
                    return;
                }

                SetProperty(ref childNodes, value);
                // Replacing the list notifies ShowChildNode, but adding or removing items in the
                // same List raises nothing, so the flag only refreshes when a new list is
                // assigned.
                OnPropertyChanged(nameof(ShowChildNode));
            }
        }

        private long? nodeId;

        /// <summary>
        /// 节点ID
        /// </summary>
        public long? NodeId
        {
            get => nodeId;
            set
            {
                if (nodeId == value)
                {
                    return;
                }

                SetProperty(ref nodeId, value);
                // ShowChildNode is true only for a positive id with a non-empty child list; a null
                // NodeId compares false against 0, so a node with NodeId 0 or null and three
                // children still gives false.
                OnPropertyChanged(nameof(ShowChildNode));
            }
        }

        private long? parentId;

        /// <summary>
        /// 父节点
        /// </summary>
        public long? ParentId
        {
            get => parentId;
            set
            {
                if (parentId == value)
                {
                    return;
                }

                parentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }

        private int nodeValue;
        /// <summary>
        /// 节点值
        /// </summary>
        public int NodeValue
        {
            get => nodeValue;
            set
            {
                if (nodeValue == value)
                {
                    return;
                }

                nodeValue = value;
                OnPropertyChanged(nameof(NodeValue));
            }
        }

        /// <summary>
        /// 显示全部分类
        /// </summary>
        public bool ShowChildNode => NodeId > 0 && ChildNodes != null && ChildNodes.Count > 0;
    }
}
