/*
 * Holds one product category for display: its Id, its PcName and an IsShow flag, each raising a
 * change notification through the base class only when the new value differs.
 */
using System;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.CategoryModel
{
    public class ShowingCategory : BaseModel
    {
        /// <summary>
        /// 商品分类主键Id
        /// </summary>
        public string Id
        {
            get { return id; }
            set
            {
                // The comparison is ordinal, so a rename that only changes case still notifies,
                // while assigning null when the value is already null does not.
                if (string.Equals(id, value, StringComparison.Ordinal)) return;
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }
        private string id;


        /// <summary>
        /// 商品分类名称
        /// </summary>
        public string PcName
        {
            get { return pcName; }
            set
            {
                if (string.Equals(pcName, value, StringComparison.Ordinal)) return;
                pcName = value;
                OnPropertyChanged(nameof(PcName));
            }
        }
        private string pcName;

        public bool IsShow
        {
            get { return isShow; }
            set
            {
                if (isShow == value) return;
                isShow = value;
                OnPropertyChanged(nameof(IsShow));
            }
        }
        /// <summary>
        /// Starts hidden; the explicit false is the same as the default value.
        /// </summary>
        private bool isShow = false;

    }
}
