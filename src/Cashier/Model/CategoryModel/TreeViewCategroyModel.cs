/*
 * Represents one node of a category tree: its parent id, name, code, level, display name, id, path
 * and checked state, plus a reference to its parent node and a list of child nodes. Each setter
 * returns early when the value is unchanged and otherwise raises a notification named after the
 * property. The constructor gives each node an empty child list, so callers can add children
 * without a null check. Nothing in the class links parent and SubCategorys, so whoever builds the
 * tree must set both sides.
 */
using Cashier.Infrastructure.Model;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Cashier.Model.CategoryModel
{
    public class TreeViewCategroyModel : BaseModel
    {
        /// <summary>
        /// The field is static, so one delegate is shared by every node; the IsChecked setter does
        /// not invoke it, so callers raise it themselves.
        /// </summary>
        public static Action<TreeViewCategroyModel> CheckedAction;
        /// <summary>
        /// 父节点
        /// </summary>
        public string parentId
        {
            get { return _categoryParentCode; }
            set
            {
                if (string.Equals(_categoryParentCode, value, StringComparison.Ordinal)) return;
                _categoryParentCode = value;
                OnPropertyChanged(nameof(parentId));
            }
        }
        /// <summary>
        /// Backing field names differ from the property names (parentId is stored in
        /// _categoryParentCode), so trace usage through the property.
        /// </summary>
        private string _categoryParentCode;

        public string pcName
        {
            get { return _categoryName; }
            set
            {
                if (string.Equals(_categoryName, value, StringComparison.Ordinal)) return;
                _categoryName = value;
                OnPropertyChanged(nameof(pcName));
            }
        }
        private string _categoryName;

        public string pcNo
        {
            get { return _categoryCode; }
            set
            {
                if (string.Equals(_categoryCode, value, StringComparison.Ordinal)) return;
                _categoryCode = value;
                OnPropertyChanged(nameof(pcNo));
            }
        }
        private string _categoryCode;

        public string pcLevel
        {
            get { return _categoryLevel; }
            set
            {
                if (string.Equals(_categoryLevel, value, StringComparison.Ordinal)) return;
                _categoryLevel = value;
                OnPropertyChanged(nameof(pcLevel));
            }
        }
        private string _categoryLevel;

        public string showName
        {
            get { return _showName; }
            set
            {
                if (string.Equals(_showName, value, StringComparison.Ordinal)) return;
                _showName = value;
                OnPropertyChanged(nameof(showName));
            }
        }
        private string _showName;

        public TreeViewCategroyModel parent
        {
            get { return pt; }
            set
            {
                // object.Equals calls the node type's Equals, so assigning the same parent again
                // raises nothing.
                if (object.Equals(pt, value)) return;
                pt = value;
                OnPropertyChanged(nameof(parent));
            }
        }

        private TreeViewCategroyModel pt;

        public string id
        {
            get { return codeId; }
            set
            {
                if (string.Equals(codeId, value, StringComparison.Ordinal)) return;
                codeId = value;
                OnPropertyChanged(nameof(id));
            }
        }
        private string codeId;

        public string categoryPath
        {
            get { return _categoryPath; }
            set
            {
                if (string.Equals(_categoryPath, value, StringComparison.Ordinal)) return;
                _categoryPath = value;
                OnPropertyChanged(nameof(categoryPath));
            }
        }
        private string _categoryPath;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }
        private bool isChecked;      

        /// <summary>
        /// 子分类
        /// </summary>
        public List<TreeViewCategroyModel> SubCategorys
        {
            get { return subCategorys; }
            set
            {
                // List does not override Equals, so this compares references: assigning the same
                // list instance is ignored, and adding or removing items in place raises no
                // notification for SubCategorys.
                if (object.Equals(subCategorys, value)) return;
                subCategorys = value;
                OnPropertyChanged(nameof(SubCategorys));
            }
        }
        private List<TreeViewCategroyModel> subCategorys;

        public TreeViewCategroyModel()
        {
            // Assigning through the property raises PropertyChanged during construction, when no
            // handler can be attached yet.
            SubCategorys = new List<TreeViewCategroyModel>();
        }
    }
}
