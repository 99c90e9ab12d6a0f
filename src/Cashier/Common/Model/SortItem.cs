/*
 * Base for reorderable list entries: a Sort position plus three flags saying whether the item may
 * move up, down or to the top. All four raise change notifications through Prism's BindableBase,
 * and each setter skips equal values before calling SetProperty. The move flags carry JsonIgnore,
 * so of these members only Sort is serialized.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Cashier.Common.Model
{
    public class SortItem : BindableBase
    {
        /// <summary>
        /// All three flags start true, so a new item permits every move until something clears
        /// them.
        /// </summary>
        private bool canMoveUp = true;
        private bool canMoveDown = true;
        private bool canMoveTop = true;
        
        /// <summary>
        /// Has no initializer, so a new item's Sort is 0.
        /// </summary>
        private int sort;

        public int Sort
        {
            get => sort;
            set
            {
                if (sort == value)
                {
                    return;
                }

                SetProperty(ref sort, value);
            }
        }

        /// <summary>
        /// 是否能上移
        /// </summary>
        [JsonIgnore]
        public bool CanMoveUp
        {
            get => canMoveUp;
            set
            {
                if (canMoveUp == value)
                {
                    return;
                }

                SetProperty(ref canMoveUp, value);
            }
        }

        /// <summary>
        /// 是否能下移
        /// </summary>
        [JsonIgnore]
        public bool CanMoveDown
        {
            get => canMoveDown;
            set
            {
                if (canMoveDown == value)
                {
                    return;
                }

                SetProperty(ref canMoveDown, value);
            }
        }

        /// <summary>
        /// 是否能设为首选
        /// </summary>
        [JsonIgnore]
        public bool CanMoveTop
        {
            get => canMoveTop;
            set
            {
                if (canMoveTop == value)
                {
                    return;
                }

                SetProperty(ref canMoveTop, value);
            }
        }
    }
}
