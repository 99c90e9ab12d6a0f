/*
 * Represents one node of a product-category tree with a tri-state check box, linked to a parent
 * node and a list of children. Setting IsChecked to a new value notifies, then calls the
 * OnCheckedChanged callback unless SkipCheckedActionOnce is set, and the flag is cleared after
 * every real change. SelectSubTree uses that flag to sync check states between levels without
 * firing the callbacks of the nodes it edits. A level-0 node pushes its state to its direct
 * children, while a level-1 node recomputes its parent's state from its siblings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Infrastructure.Model;

namespace Cashier.Model;

public class TreeViewCategoryModel:BaseModel
{
    public TreeViewCategoryModel()
    {
        // The children list starts empty rather than null, so SelectSubTree can enumerate it on a
        // freshly built node.
        this.children = new List<TreeViewCategoryModel>();
    }
    private string _id;
    /// <summary>
    /// 商品标识Id
    /// </summary>
    public string id
    {
        get => _id; set
        {
            if (string.Equals(_id, value))
            {
                return;
            }
            this._id = value;
            this.OnPropertyChanged(nameof(id));
        }
    }
    private string _parentId;
    /// <summary>
    /// 商品标父Id
    /// </summary>
    public string parentId
    {
        get => _parentId; set
        {
            if (string.Equals(_parentId, value))
            {
                return;
            }
            this._parentId = value;
            this.OnPropertyChanged(nameof(parentId));

        }
    }

    private int _pcLevel;
    /// <summary>
    /// 商品分类级数
    /// </summary>
    public int pcLevel
    {
        get => _pcLevel; set
        {
            if (_pcLevel == value)
            {
                return;
            }
            this._pcLevel = value;
            this.OnPropertyChanged(nameof(pcLevel));
        }
    }
    private string _name;
    /// <summary>
    /// 商品标分类名称
    /// </summary>
    public string name
    {
        get => _name; set
        {
            if (string.Equals(_name, value))
            {
                return;
            }
            this._name = value;
            this.OnPropertyChanged(nameof(name));
        }
    }
    private string _categoryPath;
    /// <summary>
    /// 分类路径
    /// </summary>
    public string categoryPath
    {
        get => _categoryPath; set
        {
            if (string.Equals(_categoryPath, value))
            {
                return;
            }
            this._categoryPath = value;
            this.OnPropertyChanged(nameof(categoryPath));
        }
    }

    private TreeViewCategoryModel _parent;
    /// <summary>
    /// 父类
    /// </summary>
    public TreeViewCategoryModel parent
    {
        get => _parent; set
        {
            // Both parent and children are compared with object.Equals. List does not override
            // Equals, so assigning a new list with the same items still notifies, while adding
            // items to the existing list raises nothing.
            if (Equals(_parent, value))
            {
                return;
            }
            this._parent = value;
            this.OnPropertyChanged(nameof(parent));
        }
    }
    /// <summary>
    /// 子类
    /// </summary>
    private List<TreeViewCategoryModel> _children;
    /// <summary>
    /// 子类
    /// </summary>
    public List<TreeViewCategoryModel> children
    {
        get => _children; set
        {
            if (Equals(_children, value))
            {
                return;
            }
            this._children = value;
            this.OnPropertyChanged(nameof(children));
        }
    }

    /// <summary>
    /// ischecked
    /// </summary>
    private bool? isChecked = false;
    /// <summary>
    /// ischecked
    /// </summary>
    public bool? IsChecked
    {
        get => isChecked; set
        {
            // Comparing the nullable bool treats null and null as equal but null and false as
            // different, so moving to or from the indeterminate state always counts as a change.
            if (Equals(isChecked, value))
            {
                return;
            }
            this.isChecked = value; this.OnPropertyChanged(nameof(IsChecked));
            // The finally clears the skip flag even if the callback throws, so one skip suppresses
            // at most one real change. An equal value returns before this point and leaves the
            // flag set.
            try
            {
            if (!this.SkipCheckedActionOnce)
                 this.OnCheckedChanged?.Invoke(this);
            }
            finally
            {
                this.SkipCheckedActionOnce = false;
            }
        }
    }

    private bool skipCheckedActionOnce;
    public bool SkipCheckedActionOnce
    {
        get => skipCheckedActionOnce; set
        {
            if (skipCheckedActionOnce == value)
            {
                return;
            }
            this.skipCheckedActionOnce = value;
            this.OnPropertyChanged(nameof(SkipCheckedActionOnce));
        }
    }

    /// <summary>
    /// A public field that is invoked with ?., so a node with no callback assigned just skips the
    /// call.
    /// </summary>
    public Action<TreeViewCategoryModel> OnCheckedChanged;
    public void SelectSubTree()
    {
        if (pcLevel == 0)
        {
            // Only direct children are updated; deeper levels are left alone. The flag is cleared
            // again after each assignment because a child that already holds the value returns
            // early and would otherwise keep the flag set.
            foreach(var sub in children)
            {
                sub.SkipCheckedActionOnce = true;
                sub.IsChecked = this.IsChecked;
                sub.SkipCheckedActionOnce = false;
            }
        }
        else if(pcLevel ==1 && parent!=null)
        {
            // The flag stops the parent's callback while its state is recomputed from the
            // children.
            parent.SkipCheckedActionOnce = true;
            // All on an empty list is true, so a parent with no children becomes checked. Example:
            // children true, true, false match neither All test, but one true exists, so the
            // parent becomes null (indeterminate). Children that are only false and null, with no
            // true, match no branch and leave the parent unchanged.
            if(parent.children.All(o=>o.IsChecked == true))
            {
                parent.IsChecked = true;
            }
            else if(parent.children.All(o=>o.IsChecked == false))
            {
                parent.IsChecked = false;
            }
            else if (parent.children.Exists(o => o.isChecked == true))
            {
                parent.IsChecked = null;
            }
            // Cleared again here because the flag stays set if the parent's value did not change
            // or no branch assigned it.
            parent.SkipCheckedActionOnce = false;
        }
    }
}
