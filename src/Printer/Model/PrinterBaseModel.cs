/*
 * Holds the bindable state for one printer, shared by every printer subclass and passed to the UI
 * through Prism's property change events. Each setter returns early when the value is unchanged,
 * then stores the value and raises a change for itself. Type, ConnectionType and Connet also raise
 * a change for the computed PrintConnectType, and Online rewrites IsShowFix, so setting these has
 * knock-on notifications. Subclass constructors set Type, Connet and Description to give each kind
 * of printer its identity.
 */
using System.Collections.Generic;
using Prism.Mvvm;
using Printer.Model.Enums;
using Shared.Language.Strings;

namespace Printer.Model;

public class PrinterBaseModel : BindableBase
{
    private ConnetType _Connect;
    private PrintDirectionType _direction;
    /// <summary>
    /// Starts true, so the fix prompt shows until Online first changes.
    /// </summary>
    private bool _isShowFix = true;
    private string _MatchDes;
    private long id;
    private string _Name;
    private string showName;
    private int type;
    private int connectionType;
    private int isPrintKey;
    private string description;
    /// <summary>
    /// This brand is shown until a real brand is assigned.
    /// </summary>
    private string brandName = "无";
    private List<string> displayName;
    private bool _onLine;
    private LabelWidth labelWidth;
    private bool isLabelPrinter;
    private long _brandId;
    private long modelId;
    private string modelName;
    /// <summary>
    /// Sweet, PrintColumn, DPI and ConnectStatus start at 1, 1, 200 and 1 rather than zero.
    /// </summary>
    private int sweet = 1;
    private int printColumn = 1;
    private int _dpi = 200;
    private bool _isSelect;
    private string _stallListText;
    /// <summary>
    /// This is a public field, not a property, so adding to it or replacing it raises no change
    /// event. StallCount and StallListText are not derived from it here.
    /// </summary>
    public List<StallInfo> Stalls = new();
    private string _pagerWidthText;
    private int _stallCount;
    private bool hasItem = true;
    private int _ConnectStatus = 1;
    /// <summary>
    /// Holds three localized label kinds, and the constructor selects the price tag entry as the
    /// default.
    /// </summary>
    private List<string> _labelType = new List<string>
    {
        Strings.Printer_LabelType_PriceTag,
        Strings.Printer_LabelType_Tag,
        Strings.Printer_LabelType_PrePackaged
    };

    /// <summary>
    /// Stays empty only until the constructor runs, which replaces it with the price tag label.
    /// </summary>
    private string _selectedLabelType = "";
    private int printPaperWidth;
    private int printPaperHeight;
    private bool _isTestPrint;

    public PrinterBaseModel()
    {
        _selectedLabelType = Strings.Printer_LabelType_PriceTag;
    }

    public ConnetType Connet
    {
        get => _Connect;
        set
        {
            // Returning here also avoids raising PrintConnectType again when nothing changed.
            if (_Connect == value) return;
            SetProperty(ref _Connect, value);
            // PrintConnectType depends on Connet when Type is 1, so bindings to it must be
            // refreshed too.
            OnPropertyChanged(nameof(PrintConnectType));
        }
    }

    public PrintDirectionType Direction
    {
        get => _direction;
        set
        {
            if (_direction == value) return;
            SetProperty(ref _direction, value);
        }
    }

    public string MatchDes
    {
        get => _MatchDes;
        set
        {
            if (string.Equals(_MatchDes, value)) return;
            SetProperty(ref _MatchDes, value);
        }
    }

    public long Id
    {
        get => id;
        set
        {
            if (id == value) return;
            id = value;
            OnPropertyChanged();
        }
    }

    public string Name
    {
        get => _Name;
        set
        {
            if (string.Equals(_Name, value)) return;
            SetProperty(ref _Name, value);
        }
    }

    public string ShowName
    {
        get => showName;
        set
        {
            if (string.Equals(showName, value)) return;
            showName = value;
            OnPropertyChanged();
        }
    }

    public int Type
    {
        get => type;
        set
        {
            if (type == value) return;
            type = value;
            // Type picks the branch in PrintConnectType and also decides how Online sets
            // IsShowFix, but only PrintConnectType is refreshed here.
            OnPropertyChanged(nameof(PrintConnectType));
            OnPropertyChanged();
        }
    }

    public int ConnectionType
    {
        get => connectionType;
        set
        {
            if (connectionType == value) return;
            connectionType = value;
            // ConnectionType only matters to PrintConnectType when Type is not 1.
            OnPropertyChanged(nameof(PrintConnectType));
            OnPropertyChanged();
        }
    }

    public int IsPrintKey
    {
        get => isPrintKey;
        set
        {
            if (isPrintKey == value) return;
            isPrintKey = value;
            OnPropertyChanged();
        }
    }

    public string Description
    {
        get => description;
        set
        {
            if (string.Equals(description, value)) return;
            description = value;
            OnPropertyChanged();
        }
    }

    public List<string> DisplayName
    {
        get => displayName;
        set
        {
            // Equals on lists compares references, so passing back the same list after editing it
            // raises no event.
            if (Equals(displayName, value)) return;
            displayName = value;
            OnPropertyChanged();
        }
    }

    public bool Online
    {
        get => _onLine;
        set
        {
            // IsShowFix is only recomputed when Online really changes, so changing Type afterwards
            // leaves it as it was.
            if (_onLine == value) return;
            SetProperty(ref _onLine, value);
            // For Type 1 and Type 2 the fix prompt shows exactly when the printer is offline, and
            // any other Type hides it. For example, a Type 2 printer going online sets IsShowFix
            // false and going offline sets it true, while a Type 3 printer sets it false either
            // way.
            if (Type == 1 || Type == 2)
            {
                if (value)
                    IsShowFix = false;
                else
                    IsShowFix = true;
            }
            else
            {
                IsShowFix = false;
            }
        }
    }

    public bool IsShowFix
    {
        get => _isShowFix;
        set
        {
            if (_isShowFix == value) return;
            SetProperty(ref _isShowFix, value);
        }
    }

    public LabelWidth LabelWidth
    {
        get => labelWidth;
        set
        {
            if (labelWidth == value) return;
            labelWidth = value;
            OnPropertyChanged();
        }
    }

    public bool IsLabelPrinter
    {
        get => isLabelPrinter;
        set
        {
            if (isLabelPrinter == value) return;
            isLabelPrinter = value;
            OnPropertyChanged();
        }
    }

    public string BrandName
    {
        get => brandName;
        set
        {
            if (string.Equals(brandName, value)) return;
            SetProperty(ref brandName, value);
        }
    }

    public long BrandId
    {
        get => _brandId;
        set
        {
            if (_brandId == value) return;
            _brandId = value;
            OnPropertyChanged();
        }
    }

    public long ModelId
    {
        get => modelId;
        set
        {
            if (modelId == value) return;
            modelId = value;
            OnPropertyChanged();
        }
    }

    public string ModelName
    {
        get => modelName;
        set
        {
            if (string.Equals(modelName, value)) return;
            modelName = value;
            OnPropertyChanged();
        }
    }

    public int Sweet
    {
        get => sweet;
        set
        {
            if (sweet == value) return;
            sweet = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// PrintColumn, Sweet and DPI accept any int, and nothing here checks the range.
    /// </summary>
    public int PrintColumn
    {
        get => printColumn;
        set
        {
            if (printColumn == value) return;

            printColumn = value;
            OnPropertyChanged();
        }
    }
        
    public int DPI
    {
        get => _dpi;
        set
        {
            if (_dpi == value) return;

            _dpi = value;
            OnPropertyChanged();
        }
    }
    
    public bool IsSelect
    {
        get => _isSelect;
        set
        {
            if (_isSelect == value) return;
            SetProperty(ref _isSelect, value);
        }
    }

    public string StallListText
    {
        get => _stallListText;
        set
        {
            if (string.Equals(_stallListText, value)) return;
            SetProperty(ref _stallListText, value);
        }
    }

    public string PagerWidthText
    {
        get => _pagerWidthText;
        set
        {
            if (string.Equals(_pagerWidthText, value)) return;
            SetProperty(ref _pagerWidthText, value);
        }
    }

    public int StallCount
    {
        get => _stallCount;
        set
        {
            if (_stallCount == value) return;
            SetProperty(ref _stallCount, value);
        }
    }

    public bool HasItem
    {
        get => hasItem;
        set
        {
            if (hasItem == value) return;
            hasItem = value;
            OnPropertyChanged();
        }
    }

    public int ConnectStatus
    {
        get => _ConnectStatus;
        set
        {
            if (_ConnectStatus == value) return;
            SetProperty(ref _ConnectStatus, value);
        }
    }
    
    
        
    /// <summary>
    /// 数据库存储使用的连接方式
    /// </summary>
    public int PrintConnectType
    {
        get
        {
            // Order matters here: Type 1 is checked first, so its ConnectionType is ignored. For
            // example, Type 1 with Connet Built gives 3, Type 2 with ConnectionType 5 gives 5
            // rather than 4, and Type 4 with ConnectionType 0 gives 6.
            if (Type == 1)
            {
                // Any Connet outside the four listed, such as Generic, gives 0 like USB.
                return Connet switch
                {
                    ConnetType.U => 0,
                    ConnetType.Com => 1,
                    ConnetType.LPT => 2,
                    ConnetType.Built => 3,
                    _ => 0
                };
            }
            // The ConnectionType values 3 and 5 pass through unchanged for any Type other than 1.
            if (ConnectionType == 3 || ConnectionType == 5)
            {
                return ConnectionType;
            }
            if (Type == 2)
            {
                return 4;
            }
            // Cloud, Bluetooth and any other type end up here unless ConnectionType overrode them.
            return 6;
        }
    }

    public List<string> LabelType
    {
        get => _labelType;
        set
        {
            // This is again a reference comparison, so editing the list in place and reassigning
            // it raises nothing.
            if (Equals(_labelType, value)) return;
            SetProperty(ref _labelType, value);
        }
    }

    public string SelectedLabelType
    {
        get => _selectedLabelType;
        set
        {
            if (string.Equals(_selectedLabelType, value)) return;
            // Any string is accepted, and it is not checked against LabelType.
            SetProperty(ref _selectedLabelType, value);
        }
    }

    /// <summary>
    /// Paper width and height start at 0. Like PagerWidthText, they are not linked to each other or
    /// to LabelWidth here.
    /// </summary>
    public int PrintPaperWidth
    {
        get => printPaperWidth;
        set
        {
            if (printPaperWidth == value) return;
            printPaperWidth = value;
            OnPropertyChanged();
        }
    }

    public int PrintPaperHeight
    {
        get => printPaperHeight;
        set
        {
            if (printPaperHeight == value) return;
            printPaperHeight = value;
            OnPropertyChanged();
        }
    }
    
    /// <summary>
    /// 是否为测试打印
    /// </summary>
    public bool IsTestPrint
    {
        get => _isTestPrint;
        set
        {
            if (_isTestPrint == value) return;
            _isTestPrint = value;
            OnPropertyChanged();
        }
    }
}
