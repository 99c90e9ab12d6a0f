/*
 * Holds one printer's settings as a Prism BindableBase so views can bind to them. Every property
 * follows the same pattern: the setter compares against its backing field and, only on a real
 * change, stores the value and calls RaisePropertyChanged with the property's own name, so
 * re-assigning a value leaves bindings quiet. Strings are compared ordinally, numbers and flags by
 * value. No setter validates ranges or keeps related properties in step, and three fields start
 * non-zero: IsScale and Online are true and Tim is 1.
 */
namespace Printer.Model.Printer
{
    using System.Runtime.CompilerServices;
    using Prism.Mvvm;

    /// <summary>
    /// Derives from Prism's BindableBase, whose RaisePropertyChanged raises the PropertyChanged
    /// event that bindings listen to.
    /// </summary>
    public class PrinterSettingModel : BindableBase
    {
        /// <summary>
        /// Each backing field is touched only by its own property, so every setter's comparison
        /// sees the last value stored through that property.
        /// </summary>
        private string printMethodName;
        private long id;
        private string name;
        private string showName;
        private int pageType;
        private int cutType;
        private int portType;
        private int usage;
        private int brand;
        private string brandName;
        private int lines;
        private int connectType;
        private string stall;
        private long tenantId;
        private long storeId;
        /// <summary>
        /// Defaults to true, so a new instance reports IsScale as true and a first assignment of
        /// true raises nothing.
        /// </summary>
        private bool isScale = true;
        private int openCashbox;
        private string driveName;
        private int type;
        private string vid;
        private string pid;
        private string lPTName;
        private string cOMName;
        private string cOMBaud;
        private string address;
        private int dPI;
        private long modelID;
        /// <summary>
        /// Defaults to true; setting Online to false on a new instance is a change and raises once.
        /// </summary>
        private bool online = true;
        /// <summary>
        /// Starts at 1, so assigning 1 to Tim on a fresh instance raises no notification, while 0
        /// would be a change.
        /// </summary>
        private int tim = 1;
        private string pin;

        public string PrintMethodName
        {
            get => this.printMethodName;
            set
            {
                // Ordinal compare: changing only letter case, e.g. "Usb" to "USB", counts as a
                // change and raises; null to empty string also raises because string.Equals treats
                // them as different.
                if (!string.Equals(printMethodName, value, System.StringComparison.Ordinal))
                {
                    this.printMethodName = value;
                    // Passes the name explicitly with nameof, so the event name follows a rename
                    // of the property.
                    RaisePropertyChanged(nameof(this.PrintMethodName));
                }
            }
        }

        /// <summary>
        /// Gets or sets 设备DId
        /// </summary>
        public long Id
        {
            get => this.id;
            set
            {
                // Value comparison on long: re-assigning the same Id does not notify, which avoids
                // redundant refreshes in bound views.
                if (id != value)
                {
                    id = value;
                    RaisePropertyChanged(nameof(this.Id));
                }
            }
        }

        /// <summary>
        /// Gets or sets 设备名称
        /// </summary>
        public string Name
        {
            get => this.name;
            set
            {
                // Name and ShowName are compared and notified independently.
                if (!string.Equals(name, value, System.StringComparison.Ordinal))
                {
                    this.name = value;
                    RaisePropertyChanged(nameof(this.Name));
                }
            }
        }

        public string ShowName
        {
            get => this.showName;
            set
            {
                // ShowName is a separate field from Name; setting Name neither updates nor
                // notifies ShowName.
                if (!string.Equals(showName, value, System.StringComparison.Ordinal))
                {
                    this.showName = value;
                    RaisePropertyChanged(nameof(this.ShowName));
                }
            }
        }

        /// <summary>
        /// Gets or sets 纸张尺寸
        /// </summary>
        public int PageType
        {
            get => this.pageType;
            set
            {
                // Any int is accepted; the value stays 0 until assigned.
                if (pageType != value)
                {
                    pageType = value;
                    RaisePropertyChanged(nameof(this.PageType));
                }
            }
        }

        /// <summary>
        /// Gets or sets 切刀类型
        /// </summary>
        public int CutType
        {
            get => this.cutType;
            set
            {
                // No check on the value; every distinct int is stored and raises a change.
                if (cutType != value)
                {
                    cutType = value;
                    RaisePropertyChanged(nameof(this.CutType));
                }
            }
        }

        /// <summary>
        /// Gets or sets 端口类型
        /// </summary>
        public int PortType
        {
            get => this.portType;
            set
            {
                if (portType != value)
                {
                    portType = value;
                    RaisePropertyChanged(nameof(this.PortType));
                }
            }
        }

        /// <summary>
        /// Gets or sets 设备用途ID
        /// </summary>
        public int Usage
        {
            get => this.usage;
            set
            {
                // Usage, like the other int ids here, accepts any value; 0 is the default before
                // assignment.
                if (usage != value)
                {
                    usage = value;
                    RaisePropertyChanged(nameof(this.Usage));
                }
            }
        }

        /// <summary>
        /// Gets or sets 品牌ID
        /// </summary>
        public int Brand
        {
            get => this.brand;
            set
            {
                // Brand and BrandName are independent: changing the id here neither updates
                // BrandName nor raises its notification, so callers set both.
                if (brand != value)
                {
                    brand = value;
                    RaisePropertyChanged(nameof(this.Brand));
                }
            }
        }

        /// <summary>
        /// Gets or sets 品牌名称
        /// </summary>
        public string BrandName
        {
            get => this.brandName;
            set
            {
                // This setter never reads or changes Brand; the name and the id can disagree if
                // only one is set.
                if (!string.Equals(brandName, value, System.StringComparison.Ordinal))
                {
                    this.brandName = value;
                    RaisePropertyChanged(nameof(this.BrandName));
                }
            }
        }

        /// <summary>
        /// Gets or sets 钱箱响应针脚
        /// </summary>
        public int Lines
        {
            get => this.lines;
            set
            {
                // No bounds check; 0, the default, and negative values are stored as given.
                if (lines != value)
                {
                    lines = value;
                    RaisePropertyChanged(nameof(this.Lines));
                }
            }
        }

        /// <summary>
        /// Gets or sets 连接方式
        /// </summary>
        public int ConnectType
        {
            get => this.connectType;
            set
            {
                // ConnectType, PortType and Type are three separate ints; none of their setters
                // touches the others.
                if (connectType != value)
                {
                    connectType = value;
                    RaisePropertyChanged(nameof(this.ConnectType));
                }
            }
        }

        /// <summary>
        /// Gets or sets 机位
        /// </summary>
        public string Stall
        {
            get => this.stall;
            set
            {
                // Ordinal compare means " A1" and "A1" differ, so stray whitespace counts as a
                // change and raises.
                if (!string.Equals(stall, value, System.StringComparison.Ordinal))
                {
                    this.stall = value;
                    RaisePropertyChanged(nameof(this.Stall));
                }
            }
        }

        /// <summary>
        /// Gets or sets 租户Id
        /// </summary>
        public long TenantId
        {
            get => this.tenantId;
            set
            {
                // TenantId and StoreId are plain longs; a value of 0 is stored and notified like
                // any other change.
                if (tenantId != value)
                {
                    tenantId = value;
                    RaisePropertyChanged(nameof(this.TenantId));
                }
            }
        }

        /// <summary>
        /// Gets or sets 门店Id
        /// </summary>
        public long StoreId
        {
            get => this.storeId;
            set
            {
                if (storeId != value)
                {
                    storeId = value;
                    RaisePropertyChanged(nameof(this.StoreId));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 电子秤
        /// </summary>
        public bool IsScale
        {
            get => this.isScale;
            set
            {
                // Plain bool compare, so each flip raises exactly once.
                if (isScale != value)
                {
                    isScale = value;
                    RaisePropertyChanged(nameof(this.IsScale));
                }
            }
        }

        /// <summary>
        /// Gets or sets 是否开启钱箱
        /// </summary>
        public int OpenCashbox
        {
            get => this.openCashbox;
            set
            {
                // OpenCashbox is an int rather than a bool, so any non-zero value is stored
                // unchanged; nothing here normalises it to 0 or 1.
                if (openCashbox != value)
                {
                    openCashbox = value;
                    RaisePropertyChanged(nameof(this.OpenCashbox));
                }
            }
        }

        /// <summary>
        /// Gets or sets 打印驱动名称
        /// </summary>
        public string DriveName
        {
            get => this.driveName;
            set
            {
                // Ordinal compare: a driver name differing only in case is treated as a new value.
                if (!string.Equals(driveName, value, System.StringComparison.Ordinal))
                {
                    this.driveName = value;
                    RaisePropertyChanged(nameof(this.DriveName));
                }
            }
        }

        /// <summary>
        /// Gets or sets 接口类型
        /// </summary>
        public int Type
        {
            get => this.type;
            set
            {
                if (type != value)
                {
                    type = value;
                    RaisePropertyChanged(nameof(this.Type));
                }
            }
        }

        /// <summary>
        /// Gets or sets Vid
        /// </summary>
        public string Vid
        {
            get => this.vid;
            set
            {
                // Vid and Pid are kept as strings and compared ordinally, so "04B8" and "04b8"
                // count as different values and raise a change.
                if (!string.Equals(vid, value, System.StringComparison.Ordinal))
                {
                    this.vid = value;
                    RaisePropertyChanged(nameof(this.Vid));
                }
            }
        }

        /// <summary>
        /// Gets or sets Pid
        /// </summary>
        public string Pid
        {
            get => this.pid;
            set
            {
                if (!string.Equals(pid, value, System.StringComparison.Ordinal))
                {
                    this.pid = value;
                    RaisePropertyChanged(nameof(this.Pid));
                }
            }
        }

        /// <summary>
        /// Gets or sets LPT名称
        /// </summary>
        public string LPTName
        {
            get => this.lPTName;
            set
            {
                // Each port setting (LPTName, COMName, Address) keeps its own value; changing
                // ConnectType does not clear the others.
                if (!string.Equals(lPTName, value, System.StringComparison.Ordinal))
                {
                    this.lPTName = value;
                    RaisePropertyChanged(nameof(this.LPTName));
                }
            }
        }

        /// <summary>
        /// Gets or sets Com名称
        /// </summary>
        public string COMName
        {
            get => this.cOMName;
            set
            {
                if (!string.Equals(cOMName, value, System.StringComparison.Ordinal))
                {
                    this.cOMName = value;
                    RaisePropertyChanged(nameof(this.COMName));
                }
            }
        }

        /// <summary>
        /// Gets or sets Com波特率
        /// </summary>
        public string COMBaud
        {
            get => this.cOMBaud;
            set
            {
                // The baud rate is a string, so "9600" and "09600" are different values; nothing
                // parses or validates it here.
                if (!string.Equals(cOMBaud, value, System.StringComparison.Ordinal))
                {
                    this.cOMBaud = value;
                    RaisePropertyChanged(nameof(this.COMBaud));
                }
            }
        }

        /// <summary>
        /// Gets or sets 网络地址
        /// </summary>
        public string Address
        {
            get => this.address;
            set
            {
                // Stored exactly as given, with no trimming or format check, so a trailing space
                // makes an otherwise equal value count as a change.
                if (!string.Equals(address, value, System.StringComparison.Ordinal))
                {
                    this.address = value;
                    RaisePropertyChanged(nameof(this.Address));
                }
            }
        }

        /// <summary>
        /// Gets or sets Dpi
        /// </summary>
        public int DPI
        {
            get => this.dPI;
            set
            {
                // Default 0; no check that the value is positive.
                if (dPI != value)
                {
                    dPI = value;
                    RaisePropertyChanged(nameof(this.DPI));
                }
            }
        }

        /// <summary>
        /// Gets or sets 型号Id
        /// </summary>
        public long ModelID
        {
            get => this.modelID;
            set
            {
                // ModelID is independent of Brand; changing one does not clear or notify the
                // other.
                if (modelID != value)
                {
                    modelID = value;
                    RaisePropertyChanged(nameof(this.ModelID));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 是否在线
        /// </summary>
        public bool Online
        {
            get => this.online;
            set
            {
                // Bool compare, so toggling raises exactly once per flip.
                if (online != value)
                {
                    online = value;
                    RaisePropertyChanged(nameof(this.Online));
                }
            }
        }

        /// <summary>
        /// Gets or sets Tim
        /// </summary>
        public int Tim
        {
            get => this.tim;
            set
            {
                // Compared by value against a field that starts at 1.
                if (tim != value)
                {
                    tim = value;
                    RaisePropertyChanged(nameof(this.Tim));
                }
            }
        }

        /// <summary>
        /// Gets or sets Pin针脚
        /// </summary>
        public string Pin
        {
            get => this.pin;
            set
            {
                // Pin is a string while Lines is an int; the two are stored and notified
                // separately.
                if (!string.Equals(pin, value, System.StringComparison.Ordinal))
                {
                    this.pin = value;
                    RaisePropertyChanged(nameof(this.Pin));
                }
            }
        }
    }
}
