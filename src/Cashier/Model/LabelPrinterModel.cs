/*
 * Holds one label printer's configuration as bindable properties: its identity, brand, connection
 * type, print density, driver, font options and a map from label type to template id. Each setter
 * hands the new value to the inherited SetAndNotifyWhenChanged. GetUsingTemplateId is the only
 * method with logic: it reads the template map and returns an empty string when a label type has
 * no entry.
 */
using System.Collections.Generic;
using Cashier.Common.Enums;
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    public class LabelPrinterModel : BaseModel
    {
        private string _printerName;
        public string printerName { get => _printerName; set => SetAndNotifyWhenChanged(ref _printerName, value); }

        /// <summary>
        /// The explicit 0 matches the default for a long, so a printer that has not been given an
        /// id reads as 0.
        /// </summary>
        private long _printerId = 0;

        public long printerId { get => _printerId; set => SetAndNotifyWhenChanged(ref _printerId, value); }


        private LabelPrinterBrand _printerBrand;
        public LabelPrinterBrand printerBrand { get => _printerBrand; set => SetAndNotifyWhenChanged(ref _printerBrand, value); }

        private bool _isUsing;
        /// <summary>
        /// Marked Obsolete, so any code that reads or writes it gets a compiler warning; the
        /// message says the printer in use is now kept under another key of the dictionary table.
        /// </summary>
        [System.Obsolete("当前已使用的打印机已存到字典表的其他key中")]
        public bool isUsing { get => _isUsing; set => SetAndNotifyWhenChanged(ref _isUsing, value); }

        private string _labelTemplateId;
        public string labelTemplateId { get => _labelTemplateId; set => SetAndNotifyWhenChanged(ref _labelTemplateId, value); }

        /// <summary>
        /// Created empty so that GetUsingTemplateId works on a new model, but the setter still
        /// accepts null in its place.
        /// </summary>
        private Dictionary<LabelType, string> _usingTemplateIds = new Dictionary<LabelType, string>();

        /// <summary>
        /// 正在使用的模板ID字典类 标签类型为Key 标签模板id为value 一台打印机只能有一个模板
        /// </summary>
        public Dictionary<LabelType, string> UsingTemplateIds { get => _usingTemplateIds; set => SetAndNotifyWhenChanged(ref _usingTemplateIds, value); }


        private PortType _portType;

        /// <summary>
        /// 连接类型
        /// </summary>
        public PortType PortType { get => _portType; set => SetAndNotifyWhenChanged(ref _portType, value); }

        /// <summary>
        /// 打印密度
        /// </summary>
        private int _dpi;

        /// <summary>
        /// 打印密度
        /// </summary>
        public int dpi { get => _dpi; set => SetAndNotifyWhenChanged(ref _dpi, value); }

        //打印驱动名字
        private string _driverName;
        /// <summary>
        /// 打印驱动名字
        /// </summary>
        public string driverName { get => _driverName; set => SetAndNotifyWhenChanged(ref _driverName, value); }

        /// <summary>
        /// 获取标签打印机将要使用的模板ID
        /// </summary>
        /// <param name="labelType"></param>
        public string GetUsingTemplateId(LabelType labelType)
        {
            // The null check is needed because the UsingTemplateIds setter can store null, and
            // ContainsKey runs before the indexer so that a label type with no entry never throws
            // KeyNotFoundException.
            if (UsingTemplateIds != null && UsingTemplateIds.ContainsKey(labelType))
            {
                return UsingTemplateIds[labelType];
            }

            // A missing template comes back as an empty string, not null, so callers test for
            // empty to learn that no template is set.
            return "";
        }

        //是否使用彩屏打印机打印的是数据块  还是多个指令字符
        private bool _IsChineseFontBuiltin;
        /// <summary>
        /// 是否使用彩屏打印机打印的是数据块  还是多个指令字符
        /// </summary>
        public bool IsChineseFontBuiltin { get => _IsChineseFontBuiltin; set => SetAndNotifyWhenChanged(ref _IsChineseFontBuiltin, value); }

        private string _PrintingFont;
        /// <summary>
        /// 打印机使用字体
        /// </summary>
        public string PrintingFont { get => _PrintingFont; set => SetAndNotifyWhenChanged(ref _PrintingFont, value); }


        //是否支持打印条码指令
        private bool _supportBmpInstruction;

        /// <summary>
        /// 是否支持打印条码指令
        /// </summary>
        public bool SupportBmpInstruction { get => _supportBmpInstruction; set => SetAndNotifyWhenChanged(ref _supportBmpInstruction, value); }
    }
}
