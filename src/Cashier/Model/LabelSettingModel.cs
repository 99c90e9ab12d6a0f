/*
 * Holds the label sheet layout used by the folder printer settings view: label size, spacings,
 * offsets, content and print direction, labels per row, scale and paper type. Most properties just
 * store and notify. The paper type setter also raises a change for SpacingText and recomputes
 * MarkOffsetEnabled, so the spacing caption and the mark offset control follow the chosen paper.
 */
using Cashier.Common.Enums;
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    /// <summary>
    /// 标签设置数据模型 用于 FolderPrinterSettingSideViewModel.cs
    /// </summary>
    public class LabelSettingModel : BaseModel
    {
        /// <summary>
        /// A new model starts with a 60 by 40 label; the spacing and offset values start at zero.
        /// </summary>
        private int _labelWidth = 60;
        /// <summary>
        /// 标签宽度
        /// </summary>
        public int LabelWidth { get => _labelWidth; set => SetAndNotifyWhenChanged(ref _labelWidth, value); }

        //标签高度
        private int _labelHeight = 40;
        public int LabelHeight { get => _labelHeight; set => SetAndNotifyWhenChanged(ref _labelHeight, value); }

        //行距
        private decimal _rowSpace = 0;
        public decimal RowSpace { get => _rowSpace; set => SetAndNotifyWhenChanged(ref _rowSpace, value); }

        //列距
        private decimal _columnSpace = 0;
        public decimal ColumnSpace { get => _columnSpace; set => SetAndNotifyWhenChanged(ref _columnSpace, value); }

        //标印偏移
        private decimal _markOffset = 0;
        public decimal MarkOffset { get => _markOffset; set => SetAndNotifyWhenChanged(ref _markOffset, value); }

        //内容方向
        private EnumMetaAttribute _contentDirection;
        public EnumMetaAttribute ContentDirection { get => _contentDirection; set => SetAndNotifyWhenChanged(ref _contentDirection, value); }

        //列数 行数(一行几张标签纸)
        private int _rowCount;
        public int RowCount { get => _rowCount; set => SetAndNotifyWhenChanged(ref _rowCount, value); }

        // 每行张数
        private int _rows = 0;
        public int Rows { get => _rows; set => SetAndNotifyWhenChanged(ref _rows, value); }

        //左偏移
        private int _leftSpace = 0;
        public int LeftSpace { get => _leftSpace; set => SetAndNotifyWhenChanged(ref _leftSpace, value); }

        //顶部偏移
        private int _topSpace = 0;
        public int TopSpace { get => _topSpace; set => SetAndNotifyWhenChanged(ref _topSpace, value); }

        //缩放
        private double _scaleValue = 0;
        public double ScaleValue { get => _scaleValue; set => SetAndNotifyWhenChanged(ref _scaleValue, value); }

        //纸张
        private EnumMetaAttribute _paperMediaItem;

        /// <summary>
        /// 纸张类型 来自 MediaItemEnum
        /// </summary>
        public EnumMetaAttribute PaperMediaItem
        {
            get
            {
                return _paperMediaItem;
            }
            set
            {
                // The static Equals handles null on either side; when the value is unchanged the
                // setter returns with no notifications and leaves MarkOffsetEnabled as it was.
                if (Equals(_paperMediaItem, value))
                {
                    return;
                }
                _paperMediaItem = value;
                // SpacingText is computed from PaperMediaItem, so its change has to be raised here
                // by hand; it is raised before the notification for PaperMediaItem itself.
                RaisePropertyChanged(nameof(this.SpacingText));
                // After the notifications, MarkOffsetEnabled becomes true only when the paper's
                // Value is 1, which the existing comment names as perforation gap paper; null or
                // any other value turns it off through its own notifying setter.
                RaisePropertyChanged(nameof(this.PaperMediaItem));
                //1 PerforationGap 打孔间隙纸
                MarkOffsetEnabled = value?.Value == 1;
            }
        }

        //打印方向
        private EnumMetaAttribute _printDirection;
        /// <summary>
        /// 打印方向  来自 PrintDirectionEnum
        /// </summary>
        public EnumMetaAttribute PrintDirection { get => _printDirection; set => SetAndNotifyWhenChanged(ref _printDirection, value); }

        /// <summary>
        /// 根据纸张类型更改 行距 或者 黑标高度
        /// </summary>

        public string SpacingText => PaperMediaItem?.Value == 0 ? "行距" : "黑标高度";//黑标的时候显示的是黑标高度

        /// <summary>
        /// Starts true, so the mark offset is enabled until a paper type is assigned. SpacingText
        /// follows the same paper: Value 0 gives the line-spacing caption, while any other value,
        /// or no paper at all (null == 0 is false), gives the black mark height caption.
        /// </summary>
        private bool _MarkOffsetEnabled = true;

        public bool MarkOffsetEnabled { get => _MarkOffsetEnabled; set => SetAndNotifyWhenChanged(ref _MarkOffsetEnabled, value); }
    }
}
