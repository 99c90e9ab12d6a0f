/*
 * Display item for one member payment choice whose Text and PmName setters pass each assigned
 * value through LocalizationHelper.GetStringByValue with "zh-CN", so the stored string is that
 * lookup's result, not the raw input.
 */
using Shared.Language.Helper;

namespace Member.Share.Models
{
    public class MemberPayTypeModel
    {
        /// <summary>
        /// 图片资源信息
        /// </summary>
        public string ImageSource { get; set; }

        private string text;

        /// <summary>
        /// 文字标题
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                // Reading Text back can differ from what was assigned.
                text = LocalizationHelper.GetStringByValue(value, "zh-CN");
            }
        }
        /// <summary>
        /// 支付方式编码
        /// </summary>
        public string PmSign { get; set; }

        private string pmName;

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PmName
        {
            get { return pmName; }
            set { pmName = LocalizationHelper.GetStringByValue(value, "zh-CN"); }
        }

        /// <summary>
        /// 选中状态
        /// </summary>
        public bool IsChecked { get; set; }
    }
}
