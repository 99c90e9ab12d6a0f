/*
 * Holds one selectable row on a tag printing page, a name and a template number, with Prism change
 * notifications so the view updates on edits.
 */
using System;
using Prism.Mvvm;

namespace Product.Model
{
    /// <summary>
    /// 标牌打印选择规格和参数的页面信息
    /// </summary>
    public class TagPageInfo : BindableBase
    {
        private string _name;
        private int _tagNo;
        private bool isChecked;

        /// <summary>
        /// 名称   只有子商品覆盖父商品的时候才显示差异化名称
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                // Ordinal comparison, so names that differ only in case still count as a change.
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 模板的类型
        /// </summary>
        public int TagNo
        {
            get => _tagNo;
            set
            {
                if (_tagNo == value) return;
                _tagNo = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 本次打印是否选中的
        /// </summary>
        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                // SetProperty both stores the value and raises IsChecked; the earlier check only
                // skips the call when nothing changed.
                SetProperty(ref isChecked, value);
            }
        }
    }
}
