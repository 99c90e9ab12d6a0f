/*
 * Drives a WPF label-template editor: label elements sit on a canvas sized to the paper, and the
 * user drags, nudges, aligns and restyles them, then test-prints, saves, restores the preset
 * layout or deletes the template. OnNavigatedTo reads the template being edited, the preset list
 * and the field definitions, deep-clones the template into ReceiptTemplateInfos and fills the
 * option lists. It ends by setting SelecteLabelType, whose setter calls ShowCurrentTemplate to
 * rebuild the canvas. The selection lives in _selectedElements plus a dashed rectangle, and two
 * flags switch the mouse handlers between dragging and region selection. Saving and test printing
 * read positions back from the canvas through BuildPrintTemplateContent.
 */
using Cashier.Common.Enums;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Regions;
using Printer.Core.Enums;
using Printer.Core.Models;
using Printer.Main.Enums;
using Printer.Main.Extensions;
using Printer.Main.Models.DB;
using Printer.Main.Models.Http.Template.Request;
using Printer.Main.Models.Http.Template.Response;
using Printer.Main.Service;
using Printer.Main.Template.Models;
using Printer.Main.Template.Receipt.Template;
using Printer.Main.Utils;
using Printer.Main.Views.Template;
using Printer.Template.Contorl;
using Printer.Template.Models;
using Printer.Template.Receipt.Template;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Printer.Main.ViewModels.Template
{
    /// <summary>
    /// IsNavigationTarget always returns true, so Prism reuses one instance across visits;
    /// OnNavigatedTo therefore resets per-visit state such as isFirst, the option lists and
    /// SelectTemplateModels each time.
    /// </summary>
    public class EditLabelTemplateViewModel : BaseViewModel, INavigationAware
    {
        private readonly TemplateService _templateService;
        private readonly PrinterVisualService _printerVisualService;

        private readonly IRegionManager _regionManager;
        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// Looked up in OnNavigatedTo from the MainSecondRegion; nearly every handler below
        /// dereferences its named controls, so they only work after navigation has set it.
        /// </summary>
        EditLabelTemplateView view;

        /// <summary>
        /// Last pointer position in canvas coordinates; drag handlers move elements by the delta
        /// from this point and then overwrite it, so each mouse-move step is relative to the
        /// previous one.
        /// </summary>
        private Point _downPoint;
        /// <summary>
        /// Set on mouse down and cleared together by EndMovingMode on release; the moving flag also
        /// keeps TextX/TextY from repositioning elements while a drag writes coordinates back into
        /// them.
        /// </summary>
        private bool _isInMovingMode;
        private bool _isInRegionSelectMode;

        /// <summary>
        /// Selected canvas elements in the order they were picked; after a region select the first
        /// one takes keyboard focus so arrow keys reach OnCanvasKeyDown.
        /// </summary>
        private List<LabelElement> _selectedElements = new List<LabelElement>();
        /// <summary>
        /// Dashed rectangle built once in InitSelectRegion; ShowSelectRegion adds it to the canvas
        /// and HideSelectRegion removes it again, and ShowCurrentTemplate clearing the canvas also
        /// drops it.
        /// </summary>
        private System.Windows.Shapes.Rectangle _selectedRegion;
        private ScrollViewer svSetting;
        /// <summary>
        /// Canvas ActualWidth/ActualHeight captured by SetScaleValue after a size change; they
        /// bound drag and nudge moves in CanMoveToPoint and CheckSelectedElements and stay 0 until
        /// the first size change arrives.
        /// </summary>
        private int _maxX;
        private int _maxY;
        /// <summary>
        /// Style chosen by InitFonts, either the saved style or the first style for the size, and
        /// null for custom sizes; OnNavigatedTo assigns it to SelecteLabelType only after
        /// TemplateModels exists.
        /// </summary>
        private string SelecteLabelTypeOption;

        public const int RulerLengthMm = 100;

        /// <summary>
        /// Rewritten by SetCanvasSize with the paper width and height whenever AdjustWorkAreaSize
        /// runs, and passed to AddBackground to size the background image.
        /// </summary>
        private int borderWidth = 302;
        public int BorderWidth
        {
            get => borderWidth;
            set
            {
                if (borderWidth == value) return;
                borderWidth = value;
                OnPropertyChanged(nameof(BorderWidth));
            }
        }
        private int borderHeight = 140;
        public int BorderHeight
        {
            get => borderHeight;
            set
            {
                if (borderHeight == value) return;
                borderHeight = value;
                OnPropertyChanged(nameof(BorderHeight));
            }
        }
        private string _SizeWidth;
        public string SizeWidth
        {
            get => _SizeWidth;
            set
            {
                if(string.Equals(_SizeWidth,value,StringComparison.Ordinal)) return;
                // Redraws only once both custom dimensions are non-empty, so typing a width while
                // the height is still blank changes nothing on the canvas.
                if (SetProperty(ref _SizeWidth, value) && !string.IsNullOrEmpty(SizeWidth) && !string.IsNullOrEmpty(SizeHeight))
                {
                    if (TemplateModels != null)
                    {
                        foreach (var item in TemplateModels)
                        {
                            item.IsChecked = false;
                        }
                    }
                    // isLoad false clears and resizes the canvas without loading any element, so
                    // every field checkbox is cleared first to match the empty canvas.
                    ShowCurrentTemplate(false);
                }
            }
        }

        private string _SizeHeight;
        public string SizeHeight
        {
            get => _SizeHeight;
            set
            {
                if (string.Equals(_SizeHeight, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref _SizeHeight, value) && !string.IsNullOrEmpty(SizeWidth) && !string.IsNullOrEmpty(SizeHeight))
                {
                    if (TemplateModels != null)
                    {
                        foreach (var item in TemplateModels)
                        {
                            item.IsChecked = false;
                        }
                    }
                    ShowCurrentTemplate(false);
                }
            }
        }
        private Visibility shwoCustom = Visibility.Collapsed;
        public Visibility ShwoCustom
        {
            get => shwoCustom;
            set
            {
                if (shwoCustom == value) return;
                shwoCustom = value;
                OnPropertyChanged(nameof(ShwoCustom));
            }
        }
        private string _TextX;
        public string TextX
        {
            get => _TextX;
            set
            {
                if (string.Equals(_TextX, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref _TextX, value))
                {
                    // During a drag MoveSelectedElements has already placed the elements and then
                    // writes TextX back through ShowSelectedElementsInfo; skipping here keeps that
                    // write-back from positioning them a second time.
                    if (!_isInMovingMode)
                    {
                        double x = 0;
                        if (double.TryParse(_TextX, out x))
                        {
                            // Every selected element receives the same left value, so with several
                            // selected, typing an X also lines them up on one vertical edge; text
                            // that does not parse moves no element.
                            foreach (var item in _selectedElements)
                            {
                                Canvas.SetLeft(item, x);
                            }
                        }
                        // 只有当选择区域已经添加到Canvas时才处理
                        if (view.canvas.Children.Contains(_selectedRegion))
                        {
                            // Minus 2 keeps the same 2-unit margin that
                            // OnWorkAreaMouseLeftButtonUp leaves between the rectangle and the
                            // selection's bounding box.
                            Canvas.SetLeft(_selectedRegion, x - 2);
                        }
                    }
                }
            }
        }
        private string _TextY;
        public string TextY
        {
            get => _TextY;
            set
            {
                if (string.Equals(_TextY, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref _TextY, value))
                {
                    // Same rules as TextX on the vertical axis: no repositioning during a drag,
                    // one shared top value for all selected elements, and the rectangle kept 2
                    // units above it.
                    if (!_isInMovingMode)
                    {
                        double y = 0;
                        if (double.TryParse(_TextY, out y))
                        {
                            foreach (var item in _selectedElements)
                            {
                                Canvas.SetTop(item, y);
                            }
                        }
                        // 只有当选择区域已经添加到Canvas时才处理
                        if (view.canvas.Children.Contains(_selectedRegion))
                        {
                            Canvas.SetTop(_selectedRegion, y - 2);
                        }
                    }
                }
            }
        }
        private double _ScaleSlider = 0;
        public double ScaleSlider
        {
            get => _ScaleSlider;
            set
            {
                if (_ScaleSlider == value) return;
                if (SetProperty(ref _ScaleSlider, value))
                {
                    // The zoom scales the rectangle's stroke too, so the outline and dash lengths
                    // are recomputed from the new ratio to keep a steady on-screen width.
                    UpdateSelectionRegionStyle();
                }
            }
        }
        private string _TemplateName = string.Empty;
        public string TemplateName
        {
            get => _TemplateName;
            set
            {
                if(string.Equals(_TemplateName, value, StringComparison.Ordinal)) return;
                SetProperty(ref _TemplateName, value);
            }
        }

        private ObservableCollection<string> _LabelSize = new ObservableCollection<string>();
        public ObservableCollection<string> LabelSize
        {
            get => _LabelSize;
            set
            {
                if (Equals(_LabelSize, value)) return;
                _LabelSize = value;
                OnPropertyChanged(nameof(LabelSize));
            }
        }
        private string _SelecteLabelSize;
        /// <summary>
        /// Localized name of the custom-size entry; comparisons against it use string ==, which
        /// compares values, so any equal string selects the custom path.
        /// </summary>
        private string CustomType = Strings.自定义;
        public string SelecteLabelSize
        {
            get => _SelecteLabelSize;
            set
            {
                if(string.Equals(_SelecteLabelSize, value, StringComparison.Ordinal)) return;
                // The first assignment, while the field is still null as in InitFonts, only stores
                // the value; reloading is left to the SelecteLabelType assignment made at the end
                // of OnNavigatedTo.
                if (_SelecteLabelSize == null)
                {
                    SetProperty(ref _SelecteLabelSize, value);
                }
                else if (SetProperty(ref _SelecteLabelSize, value))
                {
                    if(_SelecteLabelSize != null)
                    {
                        foreach (var item in TemplateModels)
                        {
                            item.IsChecked = false;
                        }
                        // Changing size clears every field checkbox and the style list before
                        // choosing the new path, since presets and their styles belong to a single
                        // paper type.
                        LabelTypes.Clear();
                        if (_SelecteLabelSize == CustomType)
                        {
                            
                            // Clearing both dimensions does not redraw, because the
                            // SizeWidth/SizeHeight setters wait for two non-empty values; the
                            // custom inputs are shown and ShowCurrentTemplate rebuilds the canvas
                            // here instead.
                            SizeWidth = "";
                            SizeHeight = "";
                            ShwoCustom = Visibility.Visible;
                            SelecteLabelType = "";
                            ShowCurrentTemplate();
                            
                        }
                        else
                        {
                            
                            ShwoCustom = Visibility.Collapsed;
                            // Preset size: the selection list is replaced and the styles whose
                            // PaperType equals the chosen size are listed. Example: with presets
                            // (60*40, A), (60*40, B) and (40*30, C), choosing 60*40 lists A and B,
                            // and selecting A runs the SelecteLabelType setter, which reloads the
                            // default layout.
                            _selectedElements = new List<LabelElement>();
                            foreach (var item in DefaultPrintTemplateList)
                            {
                                if(item.PaperType == _SelecteLabelSize)
                                {
                                    LabelTypes.Add(item.TemplateStyle);
                                }
                            }
                            SelecteLabelType = LabelTypes.FirstOrDefault();
                        }
                    }
                    
                }
            }
        }
        private ObservableCollection<string> _LabelTypes = new ObservableCollection<string>();
        public ObservableCollection<string> LabelTypes
        {
            get => _LabelTypes;
            set
            {
                if (Equals(_LabelTypes, value)) return;
                _LabelTypes = value;
                OnPropertyChanged(nameof(LabelTypes));
            }
        }
        private string _SelecteLabelType;
        /// <summary>
        /// True until ShowLabelElements has loaded the saved layout once; while it is true in edit
        /// mode the stored template is shown instead of a preset layout.
        /// </summary>
        private bool isFirst = true;
        public string SelecteLabelType
        {
            get => _SelecteLabelType;
            set
            {
                if (string.Equals(_SelecteLabelType, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref _SelecteLabelType, value))
                {
                    if(_SelecteLabelType != null)
                    {
                        // First load of an existing template: checkboxes mirror the saved Data,
                        // and the list is swapped for a deep clone so TemplateModels gets a new
                        // instance and raises a change notification.
                        if (IsEdit && isFirst)
                        {
                            if (ReceiptTemplateInfos?.TemplateContent?.Data != null && TemplateModels != null)
                            {
                                // ToDictionary throws on a key that appears twice in Data, so
                                // saved templates are expected to hold unique keys.
                                var checkedStates = ReceiptTemplateInfos.TemplateContent.Data
                                    .ToDictionary(x => x.Key, x => x.Checked);

                                foreach (var item in TemplateModels)
                                {
                                    item.IsChecked = false;
                                    if (checkedStates.TryGetValue(item.Key, out bool isChecked))
                                    {
                                        item.IsChecked = isChecked;
                                    }
                                }
                                TemplateModels = TemplateModels.DeepClone();
                            }
                        }
                        else
                        {
                            // Otherwise the preset matching both the size and the style supplies
                            // the checkbox states and, through ShowCurrentTemplate, the layout; a
                            // missing preset or empty content returns before the canvas is
                            // touched.
                            DefaultPrintTemplate = DefaultPrintTemplateList.FirstOrDefault(a => a.PaperType == SelecteLabelSize && a.TemplateStyle == SelecteLabelType);
                            if (string.IsNullOrEmpty(DefaultPrintTemplate?.Content))
                                return;

                            DefaultPrintTemplateContent = JsonConvert.DeserializeObject<PrintTemplateContent>(DefaultPrintTemplate.Content);
                            if (DefaultPrintTemplateContent == null || DefaultPrintTemplateContent.Data == null)
                                return;

                            // Fields listed in the preset take its Checked value, all others stay
                            // unchecked; InjectTestData runs before that for each entry. Duplicate
                            // preset keys make ToDictionary throw.
                            var checkedStates = DefaultPrintTemplateContent.Data
                                .ToDictionary(x => x.Key, x => x.Checked);

                            foreach (var item in TemplateModels)
                            {
                                item.IsChecked = false;
                                InjectTestData(item);
                                if (checkedStates.TryGetValue(item.Key, out bool isChecked))
                                {
                                    item.IsChecked = isChecked;
                                }
                            }
                            TemplateModels = TemplateModels.DeepClone();
                        }
                        // Reached from both branches; in the edit-first case ShowLabelElements
                        // draws from OriginPrintTemplateInfo and then clears isFirst, so later
                        // style changes use presets.
                        ShowCurrentTemplate();
                    }
                }
            }
        }
        private string _SelecteFontName;
        public string SelecteFontName
        {
            get => _SelecteFontName;
            set
            {
                if (string.Equals(_SelecteFontName, value, StringComparison.Ordinal)) return;
                // Font changes apply only while something is selected; with no selection the value
                // is just stored for display.
                if (SetProperty(ref _SelecteFontName, value) && _selectedElements.Count > 0)
                {
                    if (_SelecteFontName != null)
                    {
                        foreach (var item in _selectedElements)
                        {
                            item.SetFontName(_SelecteFontName);
                        }
                    }
                }
            }
        }
        private List<string> _fontSizes = new List<string>();
        public List<string> FontSizes
        {
            get => _fontSizes;
            set
            {
                if (Equals(_fontSizes, value)) return;
                _fontSizes = value;
                OnPropertyChanged(nameof(FontSizes));
            }
        }
        private string _SelecteFontSize;
        public string SelecteFontSize
        {
            get => _SelecteFontSize;
            set
            {
                if (string.Equals(_SelecteFontSize, value, StringComparison.Ordinal)) return;
                // Values come from FontSizes, such as "12px", and are handed unchanged to each
                // selected element's SetFontSize.
                if (SetProperty(ref _SelecteFontSize, value) && _SelecteFontSize != null && _selectedElements.Count > 0 && !string.IsNullOrEmpty(_SelecteFontSize))
                {
                    foreach (var item in _selectedElements)
                    {
                        item.SetFontSize(_SelecteFontSize);
                    }
                }
            }
        }
        private ObservableCollection<Option> _fontWeights = new ObservableCollection<Option>();
        public ObservableCollection<Option> FontWeights
        {
            get => _fontWeights;
            set
            {
                if (Equals(_fontWeights, value)) return;
                _fontWeights = value;
                OnPropertyChanged(nameof(FontWeights));
            }
        }
        private Option _SelecteFontWeight;
        public Option SelecteFontWeight
        {
            get => _SelecteFontWeight;
            set
            {
                if (Equals(_SelecteFontWeight, value)) return;
                // The element receives the Option's Content, "Normal" or "Bold", not its localized
                // Value; ShowSelectedElementsInfo matches on the same Content when reading a
                // weight back.
                if (SetProperty(ref _SelecteFontWeight, value) && _SelecteFontWeight != null && _selectedElements.Count > 0 && !string.IsNullOrEmpty(_SelecteFontWeight.Content))
                {
                    foreach (var item in _selectedElements)
                    {
                        item.SetFontWeight(_SelecteFontWeight.Content);
                    }
                }
            }
        }
        
        private string _SelecteRotateTransform;
        public string SelecteRotateTransform
        {
            get => _SelecteRotateTransform;
            set
            {
                if (string.Equals(_SelecteRotateTransform, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref _SelecteRotateTransform, value))
                {
                    // The rotation text, such as "90", is converted with ToInt and applied to
                    // every selected element; an empty value, as set by ResetSelectionInfo,
                    // rotates nothing.
                    if (!string.IsNullOrEmpty(_SelecteRotateTransform))
                    {
                        foreach (var item in _selectedElements)
                        {
                            item.RoateTransform(_SelecteRotateTransform.ToInt());
                        }
                    }
                    
                }
            }
        }
        /// <summary>
        /// Debounce timer for barcode height edits, created in the constructor with a 500 ms
        /// interval; its Tick calls UpdateBarcodeHeightInternal.
        /// </summary>
        private DispatcherTimer _barcodeHeightTimer;
        private string _BarCodeHeight;
        public string BarCodeHeight
        {
            get => _BarCodeHeight;
            set
            {
                if (string.Equals(_BarCodeHeight, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref _BarCodeHeight, value))
                {
                    // 重置并启动定时器，实现防抖效果
                    if (_barcodeHeightTimer != null)
                    {
                        // Stop then Start restarts the countdown, so typing 1, 2, 0 quickly
                        // applies only 120, once input has paused for 500 ms.
                        _barcodeHeightTimer.Stop();
                        _barcodeHeightTimer.Start();
                    }
                }
            }
        }
        private string _CustomText;
        public string CustomText
        {
            get => _CustomText;
            set
            {
                if (string.Equals(_CustomText, value, StringComparison.Ordinal)) return;
                if (SetProperty(ref _CustomText, value))
                {
                    // Empty text is not applied, so clearing the box leaves the element's current
                    // text in place.
                    if (!string.IsNullOrEmpty(_CustomText)){
                        foreach (var item in _selectedElements)
                        {
                            // An element whose Type does not parse ends the whole update, and the
                            // break further down means only the first Custom element in the
                            // selection is changed.
                            if (!Enum.TryParse<ElementType>(item.LabelTemplateElement.Type, out var elementType))
                                return;
                            if (item != null && elementType == ElementType.Custom)
                            {
                                item.SetCustomText(_CustomText);
                                // 同步更新TextBlock
                                foreach(var tempItem in TemplateModels)
                                {
                                    // Keeps the matching field-list entry, found by Key, named
                                    // after the new text so the list and the canvas show the same
                                    // label.
                                    if(tempItem.Key == item.LabelTemplateElement.Key)
                                    {
                                        tempItem.Name = _CustomText;
                                        break ;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        private bool _IsShowLabelName = false;
        public bool IsShowLabelName
        {
            get => _IsShowLabelName;
            set
            {
                if (_IsShowLabelName == value) return;
                if (SetProperty(ref _IsShowLabelName, value))
                {
                    // Each selected element shows or hides its field name according to the new
                    // value.
                    foreach (var item in _selectedElements)
                    {
                        item.SetTextBox(IsShowLabelName);
                    }
                }
            }
        }
        private bool _Layout = false;
        public bool Layout
        {
            get => _Layout;
            set
            {
                if (_Layout == value) return;
                if (SetProperty(ref _Layout, value))
                {
                    // Each selected element switches its text layout according to the new value.
                    foreach (var item in _selectedElements)
                    {
                        item.SetLayoutTextBox(_Layout);
                    }
                }
            }
        }
        private TemplateData _SelecteLabelTemplateElement;

        public TemplateData SelecteLabelTemplateElement
        {
            get => _SelecteLabelTemplateElement;
            set
            {
                if (Equals(_SelecteLabelTemplateElement, value)) return;
                if (SetProperty(ref _SelecteLabelTemplateElement, value))
                {
                    // Selecting an entry in the field list selects its canvas element by Key;
                    // entries not on the canvas change nothing.
                    if (_SelecteLabelTemplateElement != null)
                    {
                        // The Equals guard above stops recursion: ShowSelectedElementsInfo assigns
                        // this property again with the entry for the same key, which normally
                        // returns at once.
                        for (int i = 0; i < view.canvas.Children.Count; i++)
                        {
                            var item = view.canvas.Children[i] as LabelElement;
                            if (item != null && item.LabelTemplateElement != null && item.LabelTemplateElement.Key == _SelecteLabelTemplateElement.Key)
                            {
                                //至选中
                                ClearSelectedElements();
                                AddSelectedElement(item);
                                ShowSelectedElementsInfo();
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Every available field with its checkbox state; IsChecked tracks whether the field is on
        /// the canvas, and Content holds the sample value used for preview and test print.
        /// </summary>
        private ObservableCollection<TemplateData> templateModels;
        public ObservableCollection<TemplateData> TemplateModels
        {
            get => templateModels;
            set
            {
                if (Equals(templateModels, value)) return;
                templateModels = value;
                OnPropertyChanged(nameof(TemplateModels));
            }
        }

        /// <summary>
        /// Entries for the fields currently on the canvas, rebuilt by AddLabelElement in canvas
        /// child order and trimmed by RemoveLabelElementByKey.
        /// </summary>
        private ObservableCollection<TemplateData> selectTemplateModels;
        public ObservableCollection<TemplateData> SelectTemplateModels
        {
            get => selectTemplateModels;
            set
            {
                if (Equals(selectTemplateModels, value)) return;
                selectTemplateModels = value;
                OnPropertyChanged(nameof(SelectTemplateModels));
            }
        }

        /// <summary>
        /// Template passed in by navigation; its Id decides edit versus create and which Id Save
        /// and Delete send.
        /// </summary>
        private PrintTemplateInfo originPrintTemplateInfo;
        private PrintTemplateInfo OriginPrintTemplateInfo
        {
            get => originPrintTemplateInfo;
            set
            {
                if (Equals(originPrintTemplateInfo, value)) return;
                originPrintTemplateInfo = value;
                OnPropertyChanged(nameof(OriginPrintTemplateInfo));
            }
        }

        /// <summary>
        /// All preset templates; PaperType together with TemplateStyle identifies a preset, and the
        /// list feeds the size and style choices.
        /// </summary>
        private List<PrintTemplate> defaultPrintTemplateList;
        private List<PrintTemplate>? DefaultPrintTemplateList
        {
            get => defaultPrintTemplateList;
            set
            {
                if (Equals(defaultPrintTemplateList, value)) return;
                defaultPrintTemplateList = value;
                OnPropertyChanged(nameof(DefaultPrintTemplateList));
            }
        }
        /// <summary>
        /// Preset chosen for the current size and style; its Content seeds layouts and its BgUrl
        /// the canvas background.
        /// </summary>
        private PrintTemplate defaultPrintTemplate;
        private PrintTemplate DefaultPrintTemplate
        {
            get => defaultPrintTemplate;
            set
            {
                if (Equals(defaultPrintTemplate, value)) return;
                defaultPrintTemplate = value;
                OnPropertyChanged(nameof(DefaultPrintTemplate));
            }
        }

        /// <summary>
        /// Parsed form of DefaultPrintTemplate.Content, the source ShowLabelElements reads once the
        /// first edit load is done.
        /// </summary>
        private PrintTemplateContent defaultPrintTemplateContent;
        private PrintTemplateContent DefaultPrintTemplateContent
        {
            get => defaultPrintTemplateContent;
            set
            {
                if (Equals(defaultPrintTemplateContent, value)) return;
                defaultPrintTemplateContent = value;
                OnPropertyChanged(nameof(DefaultPrintTemplateContent));
            }
        }
        /// <summary>
        /// Working copy of the template, deep-cloned in Init; test printing writes the size and
        /// content into it, and saving reads its type, usage and system flags.
        /// </summary>
        private PrintTemplateInfo receiptTemplateInfos;
        public PrintTemplateInfo ReceiptTemplateInfos
        {
            get => receiptTemplateInfos;
            set
            {
                if (Equals(receiptTemplateInfos, value)) return;
                receiptTemplateInfos = value;
                OnPropertyChanged(nameof(ReceiptTemplateInfos));
            }
        }
        /// <summary>
        /// Set in OnNavigatedTo from OriginPrintTemplateInfo.Id != 0.
        /// </summary>
        private bool isEdit = false;
        public bool IsEdit
        {
            get => isEdit;
            set
            {
                if (isEdit == value) return;
                isEdit = value;
                OnPropertyChanged(nameof(IsEdit));
            }
        }
        /// <summary>
        /// Font combos are enabled only when every selected element is Text or Custom; barcode
        /// height only when every one is a barcode.
        /// </summary>
        public bool IsFontAvailable => IsAllSlectedElementsBeType(new[] { ElementType.Text, ElementType.Custom });
        public bool IsBarcodeHeightAvailable => IsAllSlectedElementsBeType(ElementType.BarCode);
        /// <summary>
        /// An empty selection yields false, and an element whose Type string does not parse counts
        /// as not matching.
        /// </summary>
        private bool IsAllSlectedElementsBeType(ElementType elementType)
        {
            if (_selectedElements.IsNullOrEmpty()) return false;
            return _selectedElements.All(o => Enum.TryParse<ElementType>(o.LabelTemplateElement.Type, out var type) && type == elementType);
        }

        private bool IsAllSlectedElementsBeType(IEnumerable<ElementType> elementTypes)
        {
            if (_selectedElements.IsNullOrEmpty()) return false;
            return _selectedElements.All(o => Enum.TryParse<ElementType>(o.LabelTemplateElement.Type, out var type) && elementTypes.Contains(type));
        }

        private async Task SaveMethod()
        {
            // Saving needs the server, so the offline check stops here before anything is built.
            if (!CheckUtil.OfflineFuncCheck()) return;

            // Null only when the view or canvas is missing.
            var printContent = BuildPrintTemplateContent();
            if (printContent == null) return;

            // Custom sizes are joined as width*height, e.g. 60 and 40 give "60*40"; both blank
            // gives "*", which is rejected below, while preset sizes are sent by name.
            string size = SelecteLabelSize == CustomType ? $"{SizeWidth}*{SizeHeight}" : SelecteLabelSize;
            if (size == "*")
            {
                Toast.Show(LocalizationHelper.GetStringByValue("请填写模板尺寸", "zh-CN"), IconTypeEnum.ErrorMark);
                return;
            }

            // Status and default type come from the working copy's IsUsing and IsSystem flags, and
            // the content is serialized compactly from the rebuilt canvas layout.
            var req = new TemplatePrintSaveReq
            {
                TemplateType = ReceiptTemplateInfos.TemplateType,
                TemplateName = TemplateName,
                PaperType = size,
                TemplateStyle = SelecteLabelType,
                Content = JsonConvert.SerializeObject(printContent, Formatting.None),
                BgUrl = DefaultPrintTemplate?.BgUrl ?? "",
                TemplatePrintStatus = ReceiptTemplateInfos.IsUsing ? 1 : 2,
                DefaultType = ReceiptTemplateInfos.IsSystem ? 2: 3,
            };

            // Existing templates ask for confirmation and keep their Id so the same call updates
            // them; new ones always go out with DefaultType 3.
            if (OriginPrintTemplateInfo.Id > 0)
            {
                if (!CyMessageBox.Show(LocalizationHelper.GetStringByValue("是否保存模板", "zh-CN"), LocalizationHelper.GetStringByValue("您已对模板进行了调整,是否保存?", "zh-CN"), CyMessageBoxButton.OKCancel, Strings.Common_Save, Strings.Common_Cancel))
                    return;
                req.Id = ReceiptTemplateInfos.Id;
            }
            else
            {
                req.DefaultType = 3;
            }
            // On success the request is also written to the local store through AddTemplateByDB,
            // then the page navigates back and shows the title in the toast.
            if (await _templateService.AddTemplateAsync(req))
            {
                _templateService.AddTemplateByDB(req);
                Back();
                Toast.Show(Title+"保存成功", IconTypeEnum.CheckMark);
            }
            else
            {
                Toast.Show(LocalizationHelper.GetStringByValue("添加失败", "zh-CN"), IconTypeEnum.ErrorMark);
            }
        }

        /// <summary>
        /// 根据当前canvas上的元素构建打印模板内容
        /// </summary>
        /// <returns>构建好的打印模板内容，如果canvas为空则返回null</returns>
        private PrintTemplateContent BuildPrintTemplateContent()
        {
            // Reads the layout back from the live canvas: each LabelElement's own TemplateData is
            // updated in place and added to Data, so the elements keep the saved values too.
            // Children that are not label elements, such as the selection rectangle, are skipped.
            if (view?.canvas == null)
                return null;

            // Config is carried over from the working copy when present, otherwise an empty list
            // is saved.
            var printContent = new PrintTemplateContent();

            // 添加配置信息
            if (ReceiptTemplateInfos?.TemplateContent?.Config != null)
            {
                printContent.Config = ReceiptTemplateInfos.TemplateContent.Config;
            }
            else
            {
                printContent.Config = new List<ConfigType>();
            }

            printContent.Data = new List<TemplateData>();
            foreach (var item in view.canvas.Children)
            {
                var element = item as LabelElement;
                if (element != null && element.LabelTemplateElement != null)
                {
                    // Positions are rounded to whole units, while width and height below are
                    // truncated by the casts.
                    int xPosition = (int)Math.Round(Canvas.GetLeft(element));
                    int elementCenterX = (int)(xPosition + element.ActualWidth / 2);
                    
                    // 标签是水平居中对齐的，如果标签的中心点靠近画布的中心点，则将占比重大的文本对齐方式设置为居中
                    if (view.canvas.ActualWidth > 0 && elementCenterX < view.canvas.ActualWidth / 2 + 10 && elementCenterX > view.canvas.ActualWidth / 2 - 10 )
                    {
                        // Centre snapping: an element whose centre lies within 10 units of the
                        // canvas centre is saved centred. Example: canvas 60 wide, left 20 and
                        // width 22 give centre 31, inside 20..40, so TextAlign becomes Center.
                        element.LabelTemplateElement.FontStyle.TextAlign = AlignStyle.Center.ToString();
                    }
                    element.LabelTemplateElement.Position.X = xPosition;
                    element.LabelTemplateElement.Position.Y = (int)Math.Round(Canvas.GetTop(element));

                    // Custom elements save their visible text as Content, since the text can be
                    // edited on the canvas.
                    if (Enum.TryParse<ElementType>(element.LabelTemplateElement.Type, out var elementType))
                    {
                        if (elementType == ElementType.Custom)
                        {
                            element.LabelTemplateElement.Content = element.Text;
                        }
                    }
                    element.LabelTemplateElement.Size.Width = (int)(element.ActualWidth);
                    element.LabelTemplateElement.Size.Height = (int)(element.ActualHeight);
                    element.LabelTemplateElement.FontStyle.FontWeight = element.strFontWeight;
                    // Checked marks each saved entry as placed; fields off the canvas are simply
                    // absent from Data.
                    element.LabelTemplateElement.Checked = true;
                    printContent.Data.Add(element.LabelTemplateElement);
                }
            }
            return printContent;
        }

        private async void TestPrintMethod()
        {
            // Counts every canvas child, not only label elements.
            if (view.canvas.Children.Count == 0)
            {
                Toast.Show(LocalizationHelper.GetStringByValue("请在标签中至少添加一项内容", "zh-CN"), IconTypeEnum.ErrorMark);
                return;
            }

            var printContent = BuildPrintTemplateContent();
            if (printContent == null)
                return;

            // printContent.Data holds these same TemplateData objects, so barcodes go to the
            // printer centred whatever the centre-snap rule decided.
            foreach (var item in view.canvas.Children)
            {
                if (item is LabelElement element && element.LabelTemplateElement != null && Enum.TryParse<ElementType>(element.LabelTemplateElement.Type, out var elementType) && elementType == ElementType.BarCode)
                {
                    element.LabelTemplateElement.FontStyle.TextAlign = AlignStyle.Center.ToString();
                }
            }

            var size = GetSize();
            // 设置ReceiptTemplateInfos，供打印方法使用
            ReceiptTemplateInfos.TemplateSize = size.width + "*" + size.height;
            // The size and layout are written into the working copy because TemplatePrintContent
            // reads the template from there; they stay on it after the print.
            ReceiptTemplateInfos.TemplateContent = printContent;

            // 2. 构建打印数据
            var printModel = new LabelPrintModel();
            // 从模板数据中填充打印模型
            if (TemplateModels != null)
            {
                // Sample values from TemplateModels fill the print model by key; barCode and
                // PBarCode share PBarCode, keys outside the switch are ignored, and numeric fields
                // stay unset when text does not parse, e.g. "12.50" sets Price while "abc" leaves
                // it as it was.
                foreach (var templateData in TemplateModels)
                {
                    var keyType = templateData.Key.ToLabelPrintKeyType();
                    var value = templateData.Content;
                    switch (keyType)
                    {
                        case LabelPrintKeyType.pname:
                            printModel.name = value;
                            break;
                        case LabelPrintKeyType.barCode:
                        case LabelPrintKeyType.PBarCode:
                            printModel.PBarCode = value;
                            break;
                        case LabelPrintKeyType.spec:
                            printModel.Spec = value;
                            break;
                        case LabelPrintKeyType.unit:
                            printModel.Unit = value;
                            break;
                        case LabelPrintKeyType.place:
                            printModel.Place = value;
                            break;
                        case LabelPrintKeyType.produceDate:
                            printModel.ProduceDate = value;
                            break;
                        case LabelPrintKeyType.lifeDate:
                            printModel.LifeDate = value;
                            break;
                        case LabelPrintKeyType.actual:
                            printModel.WeightText = value;
                            break;
                        case LabelPrintKeyType.amt:
                            if (decimal.TryParse(value, out var amount))
                                printModel.Amount = amount;
                            break;
                        case LabelPrintKeyType.supplierName:
                            printModel.SupplierName = value;
                            break;
                        case LabelPrintKeyType.supplierCode:
                            printModel.SupplierCode = value;
                            break;
                        case LabelPrintKeyType.categoryName:
                            printModel.CategoryName = value;
                            break;
                        case LabelPrintKeyType.brandName:
                            printModel.BrandName = value;
                            break;
                        case LabelPrintKeyType.purchaseSpec:
                            if (decimal.TryParse(value, out var purchaseSpec))
                                printModel.PurchaseSpec = purchaseSpec;
                            break;
                        case LabelPrintKeyType.price:
                            if (decimal.TryParse(value, out var price))
                                printModel.Price = price;
                            break;
                        case LabelPrintKeyType.vipPrice:
                            if (decimal.TryParse(value, out var vipPrice))
                                printModel.VipPrice = vipPrice;
                            break;
                        case LabelPrintKeyType.specialPrice:
                            if (decimal.TryParse(value, out var specialPrice))
                                printModel.SpecialPrice = specialPrice;
                            break;
                        case LabelPrintKeyType.packageDate:
                            printModel.PackageDate = value;
                            break;
                    }
                }
            }

            // 3. 使用TemplatePrintContent生成打印内容
            var templatePrintContent = new TemplatePrintContent(ReceiptTemplateInfos, null, printModel, false);
            // Renders the label contents from the template and the sample model.
            var labelContents = templatePrintContent.GetLabelPrintContents();

            // 4. 发送到打印机
            var totalTaskList = new List<List<LabelPrintContent>>() { labelContents };
            
            // The printer service takes a list of jobs; this sends one job holding the rendered
            // contents.
            _printerVisualService.Print(totalTaskList);
        }

        /// <summary>
        /// 恢复默认排版
        /// </summary>
        private void ReCoverMethod()
        {
            // Restores the preset layout after confirmation: the working copy is refilled from
            // DefaultPrintTemplate, checkboxes follow the preset Data, and the canvas is redrawn.
            // Exceptions, including a null preset or duplicate keys in Data, are logged and leave
            // the page as it was.
            try
            {
                if (!CyMessageBox.Show(LocalizationHelper.GetStringByValue("是否恢复默认排版", "zh-CN"), LocalizationHelper.GetStringByValue("恢复默认后，当前编辑的模版数据将会被清除", "zh-CN"), CyMessageBoxButton.OKCancel, Strings.Confirm2, Strings.Common_Cancel))
                    return;

                var printTemplateContent = JsonConvert.DeserializeObject<PrintTemplateContent>(DefaultPrintTemplate.Content);

                // Assigns the original object itself, so the writes below also change
                // OriginPrintTemplateInfo, which Save and Delete read later.
                ReceiptTemplateInfos = OriginPrintTemplateInfo;

                ReceiptTemplateInfos.TemplateContent = printTemplateContent;
                ReceiptTemplateInfos.TemplateType = DefaultPrintTemplate.TemplateType;
                ReceiptTemplateInfos.TemplateStyle = DefaultPrintTemplate.TemplateStyle;
                ReceiptTemplateInfos.BgUrl = DefaultPrintTemplate.BgUrl;
                ReceiptTemplateInfos.IsCreate = false;
                ReceiptTemplateInfos.IsSystem = OriginPrintTemplateInfo.IsSystem;

                // Fields listed in the preset take its Checked value, others are cleared.
                var checkedStates = ReceiptTemplateInfos?.TemplateContent?.Data.ToDictionary(x => x.Key, x => x.Checked);

                foreach (var item in TemplateModels)
                {
                    item.IsChecked = false;
                    if (checkedStates.TryGetValue(item.Key, out bool isChecked))
                    {
                        item.IsChecked = isChecked;
                    }
                }
                // With isFirst already cleared, ShowLabelElements draws from
                // DefaultPrintTemplateContent.
                ShowCurrentTemplate();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "recover template");
            }
        }

        private async void DeleteMethod()
        {
            // Deletion needs the server, so the offline check comes first.
            if (!CheckUtil.OfflineFuncCheck()) return;

            if (CyMessageBox.Show(Strings.Common_Tip, Strings.Confirm_Deletion, CyMessageBoxButton.OKCancel, Strings.Common_Confirm, Strings.Common_Cancel))
            {
                // A template that is in use is refused after confirmation, and nothing is sent.
                if (OriginPrintTemplateInfo.IsUsing)
                {
                    Toast.Show(LocalizationHelper.GetStringByValue("当前模板正在使用，无法删除", "zh-CN"), IconTypeEnum.ErrorMark);
                    return;
                }
                // On success a toast is shown and the page goes back; a failed call shows nothing
                // and the page stays open.
                if (await _templateService.DeleteTemplateAsync(OriginPrintTemplateInfo.Id))
                {
                    Toast.Show(Strings.DeleteSuccess, IconTypeEnum.CheckMark);
                    Back();
                }
            }
        }

        public ICommand MouseLeftButtonUpCommand { get; set; }
        public ICommand MouseMoveCommand { get; set; }
        public ICommand BackCommand { get; set; }
        public ICommand ScrollSettingCommand { set; get; }
        public ICommand CheckBoxCmd { set; get; }
        public ICommand XPlusCmd { set; get; }
        public ICommand XReduceCmd { set; get; }
        public ICommand YPlusCmd { set; get; }
        public ICommand YReduceCmd { set; get; }
        public ICommand LeftAlignCmd { set; get; }
        public ICommand RightAlignCmd { set; get; }
        public ICommand TopAlignCmd { set; get; }
        public ICommand BottomAlignCmd { set; get; }
        public ICommand DeleteCommand { set; get; }
        /// <summary>
        /// 恢复为系统排版
        /// </summary>
        public ICommand ReCoverCommand { set; get; }
        public ICommand TestPrintCommand { set; get; }
        public ICommand SaveCommand { set; get; }
        public ICommand ElementMouseDownCommand { set; get; }
        public ICommand BorderWorkAreaMouseLeftCommand { set; get; }
        public ICommand WorkAreaMouseLeftCommand { set; get; }
        public ICommand WorkAreaMouseMoveCommand { set; get; }
        public ICommand WorkAreaSizeChangedCommand { set; get; }
        public ICommand CanvasKeyDownCommand { set; get; }
        public ICommand AddCustomCommand { set; get; }
        /// <summary>
        /// Wires commands to private handlers and builds the selection rectangle before any view
        /// exists; the rectangle's handlers read view only when they fire, after OnNavigatedTo has
        /// set it.
        /// </summary>
        public EditLabelTemplateViewModel(TemplateService templateService,PrinterVisualService printerVisualService,IRegionManager regionManager,IToast toast) : base(toast)
        {
            _templateService = templateService;
            _printerVisualService = printerVisualService;
            _regionManager = regionManager;
            MouseLeftButtonUpCommand = new DelegateCommand<object>(OnMouseLeftButtonUp);
            MouseMoveCommand = new DelegateCommand<object>(OnMouseMove);
            BackCommand = new DelegateCommand(Back);

            ScrollSettingCommand = new DelegateCommand<ScrollViewer>(ScrollSetting);
            CheckBoxCmd = new DelegateCommand<TemplateData>(CheckBoxCmdMethod);
            DeleteCommand = new DelegateCommand(DeleteMethod);
            ReCoverCommand = new DelegateCommand(ReCoverMethod);
            TestPrintCommand = new DelegateCommand(TestPrintMethod);
            // The async lambda lets the command await SaveMethod.
            SaveCommand = new DelegateCommand(async () => await SaveMethod());

            ElementMouseDownCommand = new DelegateCommand<object>(OnElementMouseDown);
            BorderWorkAreaMouseLeftCommand = new DelegateCommand<object>(OnBorderWorkAreaMouseLeft);
            WorkAreaMouseLeftCommand = new DelegateCommand<object>(OnWorkAreaMouseLeft);
            WorkAreaMouseMoveCommand = new DelegateCommand<object>(OnWorkAreaMouseMove);
            WorkAreaSizeChangedCommand = new DelegateCommand(OnWorkAreaSizeChanged);

            CanvasKeyDownCommand = new DelegateCommand<object>(OnCanvasKeyDown);

            XPlusCmd = new DelegateCommand(OnXPlus);
            XReduceCmd = new DelegateCommand(OnXReduce);
            YPlusCmd = new DelegateCommand(OnYPlus);
            YReduceCmd = new DelegateCommand(OnYReduce);
            LeftAlignCmd = new DelegateCommand(OnLeftAlign);
            RightAlignCmd = new DelegateCommand(OnRightAlign);
            TopAlignCmd = new DelegateCommand(OnTopAlign);
            BottomAlignCmd = new DelegateCommand(OnBottomAlign);
            AddCustomCommand = new DelegateCommand(AddCustomMethod);
            InitSelectRegion();
            
            // 初始化条码高度防抖定时器
            _barcodeHeightTimer = new DispatcherTimer();
            _barcodeHeightTimer.Interval = TimeSpan.FromMilliseconds(500); // 500毫秒延迟
            // The Tick stops the timer before applying, so each pause after a burst of edits
            // applies the height once.
            _barcodeHeightTimer.Tick += (s, e) =>
            {
                _barcodeHeightTimer.Stop();
                UpdateBarcodeHeightInternal();
            };
        }
        
        /// <summary>
        /// 更新条码高度的实际逻辑
        /// </summary>
        private void UpdateBarcodeHeightInternal()
        {
            // Applies to the first barcode element on the canvas only, whichever elements are
            // selected; text that does not parse or a height of 0 stops without changes.
            if (string.IsNullOrEmpty(_BarCodeHeight))
            {
                return;
            }
            
            foreach (var item in view.canvas.Children)
            {
                if (item is LabelElement element && element.LabelTemplateElement != null &&
                    element.LabelTemplateElement.Type.ToInt() == ElementType.BarCode.ToInt())
                {
                    if (!int.TryParse(_BarCodeHeight, out var height) || height == 0)
                    {
                        break;
                    }

                    // Heights of 3 or less, negatives included, show a warning but are still
                    // applied.
                    if(height <= 3)
                    {
                        // 提示用户
                        Toast.Show(LocalizationHelper.GetStringByValue("条码高度过低，会导致扫码无法识别，请谨慎设置", "zh-CN"), IconTypeEnum.ErrorMark);
                    }
                    // Passes the paper height and the work-area height along with the new value,
                    // presumably for the element to scale the height to the canvas.
                    element.SetBarCodeHeight(height,GetSize().height,GetCanvasHeight());
                    break;
                }
            }
        }

        private void AddCustomMethod()
        {
            // Opens CustomLabelTextView in the MaskHost region and hands it a callback; empty
            // input adds nothing.
            var param = new NavigationParameters();
            param.Add("callback", new Action<string>((result) =>
            {
                if (string.IsNullOrEmpty(result))
                    return;

                // A fresh GUID key keeps every custom field distinct; Name and Content both hold
                // the text, and the nested FontStyle initializer sets properties on the object
                // TemplateData already holds instead of creating a new one.
                var model = new TemplateData()
                {
                    Key = Guid.NewGuid().ToString(),
                    Name = result,
                    Type = ElementType.Custom.ToInt().ToString(),
                    Content = result,
                    FontStyle =
                    {
                        FontSize = 12,
                        FontWeight = FontWeights.FirstOrDefault().Content
                    },
                    IsChecked = true,
                };


                TemplateModels.Add(model);

                // Runs the same path as ticking a checkbox, so AddLabelElement places a clone of
                // the new field below the existing elements.
                CheckBoxCmd.Execute(model);
            }));
            _regionManager.RequestNavigate("MaskHost", "CustomLabelTextView", param);
        }

        private void OnBottomAlign()
        {
            void action()
            {
                // Bottoms line up on the lowest bottom using Height. Example: tops 10 and 30 with
                // heights 20 and 5 give bottoms 30 and 35, so both end at 35 with tops 15 and 30.
                var maxValue = _selectedElements.Max(o => Canvas.GetTop(o) + o.Height);
                foreach (var item in _selectedElements)
                {
                    Canvas.SetTop(item, maxValue - item.Height);
                }
            }
            ExecuteOnElementSelected(action, "请选中标签内容后再操作");
        }

        private void OnTopAlign()
        {
            void action()
            {
                // Every selected element takes the smallest top.
                var minValue = _selectedElements.Min(o => Canvas.GetTop(o));
                foreach (var item in _selectedElements)
                {
                    Canvas.SetTop(item, minValue);
                }
            }
            ExecuteOnElementSelected(action, "请选中标签内容后再操作");
        }

        private void OnRightAlign()
        {
            void action()
            {
                // Right edges line up on the furthest right edge using Width, with each left set
                // to that edge minus the width.
                var maxValue = _selectedElements.Max(o => Canvas.GetLeft(o) + o.Width);
                foreach (var item in _selectedElements)
                {
                    Canvas.SetLeft(item, maxValue - item.Width);
                }
            }
            ExecuteOnElementSelected(action, "请选中标签内容后再操作");
        }

        private void OnLeftAlign()
        {
            void action()
            {
                // Every selected element takes the smallest left.
                var minValue = _selectedElements.Min(o => Canvas.GetLeft(o));
                foreach (var item in _selectedElements)
                {
                    Canvas.SetLeft(item, minValue);
                }
            }
            ExecuteOnElementSelected(action, "请选中标签内容后再操作");
        }

        private void ExecuteOnElementSelected(Action action, string message = "请选中标签内容后再操作")
        {
            // An empty message falls back to a localized resource string; with no selection the
            // toast appears and the action is skipped.
            message = message.IsNullOrEmpty() ? Strings.请选择标签元素 : message;
            if (_selectedElements.IsNullOrEmpty())
            {
                if (message.IsNotNullAndEmpty())
                {
                    Toast.Show(message, IconTypeEnum.ErrorMark);
                }
                return;
            }
            action();
        }

        private void OnYPlus()
        {
            // Canvas Y grows downward, so Y-plus moves one unit down; focus then returns to the Y
            // box.
            MoveSelectedElementsDown();
            view.bordY.Focus();
        }

        private void OnYReduce()
        {
            MoveSelectedElementsUp();
            view.bordY.Focus();
        }

        private void OnXReduce()
        {
            MoveSelectedElementsLeft();
            view.bordX.Focus();
        }

        private void OnXPlus()
        {
            MoveSelectedElementsRight();
            view.bordX.Focus();
        }

        private void OnMouseMove(object obj)
        {
        }

        private void OnMouseLeftButtonUp(object obj)
        {
            if(obj is MouseButtonEventArgs e)
            {
                // The release is forwarded only when the command parameter is the mouse event
                // args.
                OnWorkAreaMouseLeftButtonUp(e);
            }
        }

        private void OnWorkAreaMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Releases outside a drag or region select leave the event unhandled.
            if (!_isInRegionSelectMode && !_isInMovingMode) return;

            if (_isInRegionSelectMode)
            {
                // The selection is rebuilt from every label element that overlaps the dragged
                // rectangle; with none the rectangle is removed, otherwise it shrinks to their
                // bounding box plus a 2-unit margin.
                ClearSelectedElements();
                var findOne = false;
                foreach (var item in view.canvas.Children)
                {
                    if (item is LabelElement element && IsElementInSelectRegion(element))
                    {
                        AddSelectedElement(element);
                        findOne = true;
                    }
                }
                if (!findOne)
                {
                    HideSelectRegion();
                }
                else
                {
                    // Example: elements at (10,10) sized 50×20 and (40,50) sized 30×10 span 10..70
                    // by 10..60, so the rectangle becomes 64×54 placed at (8,8).
                    _selectedElements.First().Focus();
                    var minX = _selectedElements.Min(o => Canvas.GetLeft(o));
                    var minY = _selectedElements.Min(o => Canvas.GetTop(o));
                    var maxX = _selectedElements.Max(o => Canvas.GetLeft(o) + o.ActualWidth);
                    var maxY = _selectedElements.Max(o => Canvas.GetTop(o) + o.ActualHeight);
                    var margin = 2;
                    _selectedRegion.Width = (maxX - minX) + margin * 2;
                    _selectedRegion.Height = (maxY - minY) + margin * 2;
                    Canvas.SetLeft(_selectedRegion, minX - margin);
                    Canvas.SetTop(_selectedRegion, minY - margin);
                }
                ShowSelectedElementsInfo();
            }

            // Both modes end on every release that reaches here.
            EndMovingMode();
            e.Handled = true;
        }

        private void EndMovingMode()
        {
            _isInMovingMode = false;
            _isInRegionSelectMode = false;
        }

        private void OnWorkAreaMouseMove(object obj)
        {
            if(obj is MouseEventArgs e)
            {
                Point currentPoint = e.GetPosition(view.canvas);
                // While dragging, the selection follows the pointer by the delta since the last
                // event; the down point is then moved to the current one.
                if (_isInMovingMode)
                {
                    MoveSelectedElementsOnMouseMove(currentPoint);

                    _downPoint = currentPoint;
                }
                else if (_isInRegionSelectMode)
                {
                    double minX, minY;
                    // The rectangle spans from the down point to the pointer in either direction.
                    // Example: down at (50,40) and pointer at (20,60) give left 20, top 40, width
                    // 30, height 20.
                    minX = currentPoint.X < _downPoint.X ? currentPoint.X : _downPoint.X;
                    minY = currentPoint.Y < _downPoint.Y ? currentPoint.Y : _downPoint.Y;

                    Canvas.SetLeft(_selectedRegion, minX);
                    Canvas.SetTop(_selectedRegion, minY);
                    _selectedRegion.Width = Math.Abs(currentPoint.X - _downPoint.X);
                    _selectedRegion.Height = Math.Abs(currentPoint.Y - _downPoint.Y);

                    ShowSelectRegion();
                }
                e.Handled = true;
            }
        }

        private void MoveSelectedElementsOnMouseMove(Point currentPoint) => MoveSelectedElements(element =>
        {
            // New position is the current one plus the pointer delta, converted with ToInt.
            var tx = Canvas.GetLeft(element) + currentPoint.X - _downPoint.X;
            var ty = Canvas.GetTop(element) + currentPoint.Y - _downPoint.Y;
            return new Point(tx.ToInt(), ty.ToInt());
        });

        private bool IsElementInSelectRegion(LabelElement element)
        {
            var left = Canvas.GetLeft(element);
            var top = Canvas.GetTop(element);
            var right = left + element.ActualWidth;
            var bottom = top + element.ActualHeight;

            var slRegionLeft = Canvas.GetLeft(_selectedRegion);
            var slRegionTop = Canvas.GetTop(_selectedRegion);
            var slRegionRight = slRegionLeft + _selectedRegion.Width;
            var slRegionBottom = slRegionTop + _selectedRegion.Height;

            // Overlap test: an element is picked unless it lies fully on one side of the
            // rectangle, and touching edges count as overlap.
            return !(right < slRegionLeft || left > slRegionRight || bottom < slRegionTop || top > slRegionBottom);
        }

        private void OnBorderWorkAreaMouseLeft(object obj)
        {
            if (obj is MouseButtonEventArgs e)
            {
                // A click on the area around the canvas clears the selection and arms
                // region-select mode.
                HideSelectRegion();
                ClearSelectedElements();
                _isInMovingMode = false;
                _isInRegionSelectMode = true;

                e.Handled = true;
            }
        }

        private void OnWorkAreaMouseLeft(object obj)
        {
            if (obj is MouseButtonEventArgs e)
            {
                HideSelectRegion();
                ClearSelectedElements();
                _isInMovingMode = false;
                _isInRegionSelectMode = true;
                // The press point anchors the rectangle drawn in OnWorkAreaMouseMove, and any
                // Custom element leaves text-edit mode.
                _downPoint = e.GetPosition(view.canvas);
                foreach (var item in view.canvas.Children)
                {
                    if (item is LabelElement element && element.LabelTemplateElement != null && Enum.TryParse<ElementType>(element.LabelTemplateElement.Type, out var elementType) && elementType == ElementType.Custom)
                    {
                        // 退出自定义文本的编辑状态
                        element.EnterViewMode(); 
                    }
                }
                e.Handled = true;
            }
        }

        private void OnWorkAreaSizeChanged()
        {
            SetScaleValue();
        }

        /// <summary>
        /// 获取当前画布的可用宽高
        /// </summary>
        private void SetScaleValue()
        {
            // Deferred to Render priority so the canvas has been laid out and
            // ActualWidth/ActualHeight hold the new size.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                if (view?.canvas != null)
                {
                    _maxX = view.canvas.ActualWidth.ToInt();
                    _maxY = view.canvas.ActualHeight.ToInt();
                }
            }, DispatcherPriority.Render);
        }

        private void OnCanvasKeyDown(object obj)
        {
            if(obj is KeyEventArgs e)
            {
                // Arrow keys nudge the selection one unit; keys outside the switch stay unhandled
                // and keep routing.
                bool handled = true;
                switch (e.Key)
                {
                    case Key.Up:
                        MoveSelectedElementsUp();
                        break;
                    case Key.Down:
                        MoveSelectedElementsDown();
                        break;
                    case Key.Left:
                        MoveSelectedElementsLeft();
                        break;
                    case Key.Right:
                        MoveSelectedElementsRight();
                        break;

                    case Key.Delete:
                        // Each selected element unchecks its matching field and is removed from
                        // the canvas; the selection is then emptied and the rectangle hidden.
                        foreach (var item in _selectedElements)
                        {
                            foreach (var td in TemplateModels)
                            {
                                if (td.Key == item.LabelTemplateElement.Key)
                                {
                                    td.IsChecked = false;
                                    RemoveLabelElementByKey(td.Key);
                                }
                            }
                        }
                        ClearSelectedElements();
                        HideSelectRegion();
                        break;
                    default:
                        handled = false;
                        break;
                }

                if (handled)
                {
                    e.Handled = true;
                }
            }
        }
        private void MoveSelectedElementsUp()
        {
            MoveSelectedElementsStepByStep(0, -1);
        }

        private void MoveSelectedElementsDown()
        {
            MoveSelectedElementsStepByStep(0, 1);
        }

        private void MoveSelectedElementsLeft()
        {
            MoveSelectedElementsStepByStep(-1, 0);
        }

        private void MoveSelectedElementsRight()
        {
            MoveSelectedElementsStepByStep(1, 0);
        }

        private void CheckBoxCmdMethod(TemplateData labelTemplateElement)
        {
            // Ticking adds a deep clone as a new element below the existing ones, Custom fields
            // passing true as isLoadHistory; unticking removes the element with the same key.
            if (labelTemplateElement.IsChecked)
            {
                var isCanvas = false;
                if (labelTemplateElement.Type.ToInt() == ElementType.Custom.ToInt())
                {
                    isCanvas = true;
                }
                AddLabelElement(labelTemplateElement.DeepClone(), isCanvas, 0, view.canvas.ActualHeight.ToInt(),true);
            }
            else
            {
                RemoveLabelElementByKey(labelTemplateElement.Key);
            }
        }

        private void ScrollSetting(ScrollViewer scroll) => svSetting = scroll;

        private void InitFonts()
        {
            // Lists are cleared first because the instance is reused and InitFonts runs on every
            // navigation.
            LabelSize.Clear();
            LabelTypes.Clear();
            FontSizes.Clear();
            FontWeights.Clear();
            
            // 字体大小选项
            for (var i = 8; i < 23; i += 2)
                FontSizes.Add($"{i}px");
            // With the loop above the sizes run 8, 10 … 22 and then 24 up to 152; the first entry,
            // 8px, becomes the default size for fields built in OnNavigatedTo.
            FontSizes.Add("24px");
            FontSizes.Add("28px");
            FontSizes.Add("32px");
            FontSizes.Add("36px");
            FontSizes.Add("40px");
            FontSizes.Add("44px");
            FontSizes.Add("48px");
            FontSizes.Add("52px");
            FontSizes.Add("56px");
            FontSizes.Add("60px");
            FontSizes.Add("64px");
            FontSizes.Add("68px");
            FontSizes.Add("72px");
            FontSizes.Add("80px");
            FontSizes.Add("88px");
            FontSizes.Add("96px");
            FontSizes.Add("104px");
            FontSizes.Add("120px");
            FontSizes.Add("136px");
            FontSizes.Add("152px");

            foreach (var item in DefaultPrintTemplateList)
            {
                LabelSize.Add(item.PaperType);
            }
            LabelSize.Add(CustomType);
            // Paper types are deduplicated ignoring case, with the custom entry last. Example:
            // presets 60*40, 60*40, 40*30 give 60*40, 40*30 and the custom entry.
            var labelSizeList = LabelSize.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            LabelSize = new ObservableCollection<string>(labelSizeList);
            // The saved size is reused when listed and the template has a style; otherwise the
            // template is shown as custom with dimensions parsed from its size.
            var selectedSize = LabelSize.FirstOrDefault(x => x == ReceiptTemplateInfos.TemplateSize);
            if(string.IsNullOrEmpty(ReceiptTemplateInfos.TemplateStyle) ||  selectedSize == null)
            {
                SelecteLabelSize = CustomType;
                string input = ReceiptTemplateInfos.TemplateSize;

                // A saved size such as "70*50" splits at index 2 into 70 and 50; malformed sizes
                // end with both fields empty, through the check below or the catch.
                int index = input.IndexOf("*");

                // 检查是否含有 '*'
                if (index <= 0 || index >= input.Length - 1)
                {
                    SizeWidth = ""; // 异常情况
                    SizeHeight = ""; // 异常情况
                }

                try
                {
                    var strWidth = input.Substring(0, index).ToInt();
                    var strHeight = input.Substring(index + 1).ToInt();
                    SizeWidth = strWidth.ToString();
                    SizeHeight = strHeight.ToString();
                }
                catch
                {
                    SizeWidth = "";
                    SizeHeight = "";
                }
                ShwoCustom = Visibility.Visible;
                // An empty preset replaces the default so later reads of Content and BgUrl find an
                // object, and the canvas is drawn at the parsed size.
                DefaultPrintTemplate = new PrintTemplate();
                ShowCurrentTemplate();
            }
            else
            {
                SelecteLabelSize = selectedSize;
            }


            // 当模板尺寸不是自定义时，加载该尺寸对应的模板样式
            if (SelecteLabelSize != CustomType)
            {
                foreach (var item in DefaultPrintTemplateList)
                {
                    if (item.PaperType == SelecteLabelSize)
                    {
                        LabelTypes.Add(item.TemplateStyle);
                    }
                }
                // The saved style is preferred when listed for this size, otherwise the first
                // listed style.
                SelecteLabelTypeOption = LabelTypes.FirstOrDefault(x => x == ReceiptTemplateInfos.TemplateStyle) ?? LabelTypes[0];
            }
            else
            {
                SelecteLabelTypeOption = null;
            }

            // Content holds the weight name elements receive; order matters because the first
            // entry is the default weight for new fields.
            FontWeights.Add(new Option { Key = 1, Value = Strings.正常, Content = "Normal" });
            FontWeights.Add(new Option { Key = 2, Value = Strings.加粗, Content = "Bold" });
        }

        private void UpdateSelectionRegionStyle()
        {
            if (_selectedRegion == null) return;

            // Stroke and dash scale inversely with zoom. Example: ScaleSlider 2 gives thickness (1
            // / 2) * 2 = 1 and dashes of 1; at 4 they become 0.5; a zero slider counts as 1.
            var zoomRatio = ScaleSlider > 0 ? ScaleSlider : 1;

            // 最小外框线宽设为1个逻辑像素
            var outlineStroke = 1.0d; 

            // 转换为实际渲染需要的值（抵消缩放影响）
            var newThickness = (outlineStroke / zoomRatio) * 2;

            // 虚线样式同样需要适配缩放
            var dashSize = 2d / zoomRatio;
            var newDashArray = new DoubleCollection(new List<double> { dashSize, dashSize });

            // Applied at ContextIdle priority, after pending layout and render work.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                _selectedRegion.StrokeThickness = newThickness;
                _selectedRegion.StrokeDashArray = newDashArray;
                _selectedRegion.InvalidateVisual();
            }, DispatcherPriority.ContextIdle);
        }
        private void InitSelectRegion()
        {
            // Starts with a 1-unit dashed stroke; UpdateSelectionRegionStyle replaces the stroke
            // when the zoom changes.
            var dash = new DoubleCollection(new List<double>() { 2, 2 });
            _selectedRegion = new System.Windows.Shapes.Rectangle()
            {
                StrokeDashArray = dash,
                StrokeThickness = 1,
                Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#434343")),
                RadiusX = 2,
                RadiusY = 2,
                Cursor = Cursors.SizeAll,
                SnapsToDevicePixels = true,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#01000000")),
            };
            // Pressing inside the rectangle starts dragging the whole selection from that point.
            _selectedRegion.MouseLeftButtonDown += (s, e) =>
            {
                _isInMovingMode = true;
                _downPoint = e.GetPosition(view.canvas);
                e.Handled = true;
            };

            _selectedRegion.MouseMove += (s, e) =>
            {
                if (_isInMovingMode)
                {
                    Point p = e.GetPosition(view.canvas);
                    // Leaving the canvas bounds captured in _maxX/_maxY ends the drag instead of
                    // moving.
                    if (p.X < 0 || p.X > _maxX || p.Y < 0 || p.Y > _maxY)
                    {
                        EndMovingMode();
                        return;
                    }
                    MoveSelectedElementsOnMouseMove(p);
                    _downPoint = p;
                }
                e.Handled = true;
            };

            // Releasing on the rectangle ends the drag through the same handler as the work area.
            _selectedRegion.MouseLeftButtonUp += (s, e) => OnWorkAreaMouseLeftButtonUp(e);

            _selectedRegion.Visibility = Visibility.Hidden;

        }

        private void ShowSelectRegion()
        {
            // The rectangle is added to the canvas only when first shown.
            _selectedRegion.Visibility = Visibility.Visible;
            if (!view.canvas.Children.Contains(_selectedRegion))
            {
                view.canvas.Children.Add(_selectedRegion);
            }
        }

        private void HideSelectRegion()
        {
            // Hiding also zeroes its size and parks it at (-100,-100) before removing it from the
            // canvas.
            _selectedRegion.Visibility = Visibility.Hidden;
            _selectedRegion.Width = 0;
            _selectedRegion.Height = 0;
            Canvas.SetLeft(_selectedRegion, -100);
            Canvas.SetTop(_selectedRegion, -100);
            if (view.canvas.Children.Contains(_selectedRegion))
            {
                view.canvas.Children.Remove(_selectedRegion);
            }
        }

        private void MoveSelectedElements(Func<FrameworkElement, Point> newPointFunc)
        {
            // The rectangle joins the move only while it is on the canvas and visible, so it stays
            // around the selection.
            var es = new List<FrameworkElement>();
            es.AddRange(_selectedElements);
            if (view.canvas.Children.Contains(_selectedRegion) && _selectedRegion.IsVisible) //是否包含所选区域 并 是否显示
            {
                es.Add(_selectedRegion);
            }

            var newPoints = new List<Point>();
            var canMoveFlag = true;

            foreach (var item in es)
            {
                Point newPoint = newPointFunc(item);

                // Two-phase move: if any label element would leave its bounds the whole move is
                // dropped, so a group keeps its relative layout; the rectangle is never checked.
                if (!CanMoveToPoint(item, newPoint) && !(item is System.Windows.Shapes.Rectangle))
                {
                    canMoveFlag = false;
                    break;
                }

                newPoints.Add(newPoint);
            }

            if (canMoveFlag)
            {
                foreach (var item in es)
                {
                    // es.IndexOf maps each item back to the point computed for it in the first
                    // loop.
                    var newPoint = newPoints[es.IndexOf(item)];
                    Canvas.SetLeft(item, newPoint.X);
                    Canvas.SetTop(item, newPoint.Y);
                }
            }

            // Refreshes the panel, which also re-enables or disables the nudge buttons for a
            // single selection.
            ShowSelectedElementsInfo();
        }

        private void CheckSelectedElements(FrameworkElement element)
        {
            double left = Canvas.GetLeft(element);
            double top = Canvas.GetTop(element);

            // Enables or disables the nudge buttons from the element's position against the same
            // rotation-dependent bounds CanMoveToPoint uses. Example: _maxX 300, width 80 at 0°
            // gives maxX 220, so at left 220 X-plus is disabled.
            int minX = 0, maxX = _maxX, minY = 0, maxY = _maxY;

            if (element is LabelElement element1 && element1.rotateTransform?.Angle != null)
            {
                var width = element.ActualWidth.ToInt();
                var height = element.ActualHeight.ToInt();
                var rotateAngle = element1.rotateTransform.Angle.ToInt();
                if (rotateAngle == 0)
                {
                    maxX = _maxX - width;
                    maxY = _maxY - height;
                }
                else if (rotateAngle == 90)
                {
                    minX = height;
                    maxX = _maxX;
                    minY = 0;
                    maxY = _maxY - width;
                }
                else if (rotateAngle == 180)
                {
                    minX = width;
                    maxX = _maxX;
                    minY = height;
                    maxY = _maxY;
                }
                else if (rotateAngle == 270)
                {
                    minX = 0;
                    maxX = _maxX - height;
                    minY = width;
                    maxY = _maxY;
                }
            }
            if (left <= minX)
            {
                view.btnXReduce.IsEnabled = false;
            }
            else
            {
                view.btnXReduce.IsEnabled = true;
            }
            if (left >= maxX)
            {
                view.btbXPlus.IsEnabled = false;
            }
            else
            {
                view.btbXPlus.IsEnabled = true;
            }
            if (top <= minY)
            {
                view.btnYReduce.IsEnabled = false;
            }
            else
            {
                view.btnYReduce.IsEnabled = true;
            }
            if (top >= maxY)
            {
                view.btbYPlus.IsEnabled = false;
            }
            else
            {
                view.btbYPlus.IsEnabled = true;
            }
        }

        private bool CanMoveToPoint(FrameworkElement element, Point newPoint)
        {
            double oldLeft, oldTop, newLeft, newTop;

            oldLeft = Canvas.GetLeft(element);
            oldTop = Canvas.GetTop(element);

            newLeft = newPoint.X;
            newTop = newPoint.Y;

            // Bounds depend on rotation: at 0° the whole element must fit, at 90° minX is the
            // element height and maxY shrinks by its width, and so on; other angles keep the full
            // canvas.
            int minX = 0, maxX = _maxX, minY = 0, maxY = _maxY;

            if (element is LabelElement element1 && element1.rotateTransform?.Angle != null)
            {
                var width = element.ActualWidth.ToInt();
                var height = element.ActualHeight.ToInt();
                var rotateAngle = element1.rotateTransform.Angle.ToInt();
                if (rotateAngle == 0)
                {
                    maxX = _maxX - width;
                    maxY = _maxY - height;
                }
                else if (rotateAngle == 90)
                {
                    minX = height;
                    maxX = _maxX;
                    minY = 0;
                    maxY = _maxY - width;
                }
                else if (rotateAngle == 180)
                {
                    minX = width;
                    maxX = _maxX;
                    minY = height;
                    maxY = _maxY;
                }
                else if (rotateAngle == 270)
                {
                    minX = 0;
                    maxX = _maxX - height;
                    minY = width;
                    maxY = _maxY;
                }
            }

            if (_logger.IsDebugEnabled)
            {
                _logger.Debug($"移动标签元素，旧坐标:({oldLeft},{oldTop}), 新坐标：({newLeft},{newTop})。minX:{minX}, maxX:{maxX}, minY:{minY}, maxY:{maxY}");
            }

            // Only moves that push further past a bound are rejected, so an element already
            // outside can still move back. Example: maxX 220 and left 230 allow a move to 225 but
            // not to 231.
            if (newLeft < minX && newLeft < oldLeft)
            {
                view.btbXPlus.IsEnabled = false;
                return false;
            }

            if (newLeft > maxX && newLeft > oldLeft)
            {
                view.btnXReduce.IsEnabled = false;
                return false;
            }

            if (newTop < minY && newTop < oldTop)
            {
                view.btbYPlus.IsEnabled = false;
                return false;
            }

            if (newTop > maxY && newTop > oldTop)
            {
                view.btnYReduce.IsEnabled = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 步进移动元素
        /// <para>
        /// 当xStep为0时，保持元素的横坐标不会被改变
        /// </para>
        /// <para>
        /// 当yStep为0是，保持元素的纵坐标不会被改变
        /// </para>
        /// </summary>
        /// <param name="xStep">横坐标步进倍数</param>
        /// <param name="yStep">纵坐标步进倍数</param>
        private void MoveSelectedElementsStepByStep(int xStep, int yStep)
        {
            // Each step shifts by the given units from the current position, converted with ToInt.
            // Example: (1, 0) moves an element at (10,5) to (11,5).
            MoveSelectedElements(element =>
            {
                var tx = xStep != 0 || element is System.Windows.Shapes.Rectangle ? Canvas.GetLeft(element) + xStep : Canvas.GetLeft(element);
                var ty = yStep != 0 || element is System.Windows.Shapes.Rectangle ? Canvas.GetTop(element) + yStep : Canvas.GetTop(element);
                return new Point(tx.ToInt(), ty.ToInt());
            });
        }

        private void AddLabelElement(TemplateData templateElement, bool isLoadHistory = false, int canvasWidth = 0, int canvasHeight = 0, bool newElement = false)
        {
            var labelKeyType = templateElement.Key.ToLabelPrintKeyType();

            double? existingLeft = null;
            double? existingTop = null;
            int? existingBarCodeHeight = null;

            // barCode and PBarCode are mutually exclusive: adding one removes the other from the
            // canvas, unchecks its field, and inherits its position and barcode height.
            if (labelKeyType == LabelPrintKeyType.barCode || labelKeyType == LabelPrintKeyType.PBarCode)
            {
                var conflictKeyType = (labelKeyType == LabelPrintKeyType.barCode) ? LabelPrintKeyType.PBarCode : LabelPrintKeyType.barCode;

                LabelElement existingConflictElement = null;
                foreach (var child in view.canvas.Children)
                {
                    if (child is LabelElement existingElement && existingElement.LabelTemplateElement != null && existingElement.LabelTemplateElement.Key.ToLabelPrintKeyType() == conflictKeyType)
                    {
                        existingConflictElement = existingElement;
                        break;
                    }
                }

                if (existingConflictElement != null)
                {
                    existingLeft = Canvas.GetLeft(existingConflictElement);
                    existingTop = Canvas.GetTop(existingConflictElement);
                    existingBarCodeHeight = existingConflictElement.BarCodeHeight; // 获取现有元素的条码高度

                    view.canvas.Children.Remove(existingConflictElement);
                    var sTemplateItem = SelectTemplateModels.FirstOrDefault(x => x.Key == existingConflictElement.LabelTemplateElement.Key);
                    if (sTemplateItem != null)
                        SelectTemplateModels.Remove(sTemplateItem);
                    var templateItem = TemplateModels.FirstOrDefault(x => x.Key == existingConflictElement.LabelTemplateElement.Key);
                    if (templateItem != null)
                        templateItem.IsChecked = false;
                }
            }

            // A zero canvasHeight falls back to the work-area height from GetCanvasHeight.
            var currentCanvasHeight = canvasHeight == 0 ? GetCanvasHeight() : canvasHeight;
            var workAreaHeight = GetSize().height.ToInt();

            if (newElement)
            {
                // New elements reuse a replaced barcode's position, otherwise they stack 10 units
                // per canvas child, clamped near the bottom.
                if (existingLeft.HasValue && existingTop.HasValue)
                {
                    // 如果有现有的条码元素，使用它的位置
                    templateElement.Position.X = (int)existingLeft.Value;
                    templateElement.Position.Y = (int)existingTop.Value;
                }
                else
                {
                    // 否则使用默认的偏移计算
                    if (currentCanvasHeight < view.canvas.Children.Count * 10)
                    {
                        // Example: canvas height 40 with 5 children gives 40 < 50, so Y is (4 - 1)
                        // * 10 = 30; with 3 children 40 ≥ 30 and Y is 30 as well.
                        templateElement.Position.Y = ((currentCanvasHeight / 10).ToInt() - 1) * 10;
                    }
                    else
                    {
                        templateElement.Position.Y = view.canvas.Children.Count * (1 + 9);
                    }
                }
            }


            // 计算当前的缩放比例用于显示调整
            var scaleRatio = ScaleSlider > 0 ? Math.Round(1.0 / ScaleSlider, 2) : 1.0;

            // 转换模板键类型用于标签元素添加
            var isQrCode = labelKeyType == LabelPrintKeyType.PBarCode;

            // scaleRatio is the inverse zoom rounded to two places, e.g. ScaleSlider 2.45 gives
            // 0.41, and isQrCode is true only for PBarCode keys.
            var lablelEle = LabelPreviewHelper.AddLabelElementToCanvas(
                view.canvas,
                Cashier.Common.Enums.LabelType.ProductPriceLabel,
                templateElement,
                isLoadHistory,
                currentCanvasHeight,
                workAreaHeight,
                scaleRatio,
                isQrCode);

            // The inherited height is applied only when the new element's type is BarCode.
            if(existingBarCodeHeight != null && lablelEle.LabelTemplateElement.Type.ToInt() == ElementType.BarCode.ToInt())
            {
                lablelEle.LabelTemplateElement.BarCodeHeight = existingBarCodeHeight.Value;
                lablelEle.SetBarCodeHeight(existingBarCodeHeight.Value, workAreaHeight, currentCanvasHeight);
            }

            // Clicks go through ElementMouseDownCommand as a (sender, args) tuple, which
            // OnElementMouseDown unpacks.
            lablelEle.MouseLeftButtonDown += (s, e) =>
            {
                var tuple = new Tuple<object, object>(s, e);
                if (ElementMouseDownCommand?.CanExecute(tuple) ?? false)
                {
                    ElementMouseDownCommand?.Execute(tuple);
                }
            };
            lablelEle.Focus();

            // Rebuilt from the canvas so its order follows the children.
            SelectTemplateModels.Clear();
            foreach (var item in view.canvas.Children)
            {
                if (item is LabelElement element && element.LabelTemplateElement != null)
                {
                    SelectTemplateModels.Add(TemplateModels.FirstOrDefault(x => x.Key == element.LabelTemplateElement.Key));
                }
            }
        }
        /// <summary>
        /// 根据Key模板Key删除Canvas上的LabelElement
        /// </summary>
        /// <param name="key">要删除的元素Key</param>
        private void RemoveLabelElementByKey(string key)
        {
            // 从Canvas中删除
            for (int i = 0; i < view.canvas.Children.Count; i++)
            {
                // Removes only the first element with the key, plus its entry in
                // SelectTemplateModels.
                var element = view.canvas.Children[i] as LabelElement;
                if (element != null && element.LabelTemplateElement != null && element.LabelTemplateElement.Key == key)
                {
                    view.canvas.Children.Remove(element);
                    SelectTemplateModels.Remove(TemplateModels.FirstOrDefault(x => x.Key == element.LabelTemplateElement.Key));
                    break;
                }
            }
        }

        private void OnElementMouseDown(object tuple)
        {
            if (!(tuple is Tuple<object, object> elementAndArgs)) return;
            if (!(elementAndArgs.Item1 is LabelElement element)) return;

            // Reads the live Ctrl state through Windows Forms, since the tuple holds mouse args
            // only.
            bool isControlPressed = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control;
            HideSelectRegion();
            var canAdd = false;
            // Ctrl-click toggles the element in the selection; a plain click makes it the only
            // one.
            if (isControlPressed)
            {
                if (element.IsChecked)
                    RemoveSelectedElement(element);
                else
                    canAdd = true;
            }
            else
            {
                ClearSelectedElements();
                canAdd = true;
            }

            if (canAdd)
                AddSelectedElement(element);

            ShowSelectedElementsInfo();

            // Every press on an element, including a Ctrl-click that deselects, starts drag mode
            // from the press point.
            _isInMovingMode = true;
            _isInRegionSelectMode = false;
            if (elementAndArgs.Item2 is MouseButtonEventArgs e)
            {
                _downPoint = e.GetPosition(view.canvas);
                element.Focus();
                e.Handled = true;
            }

        }

        private void AddSelectedElement(LabelElement element)
        {
            // Ignores null and elements already selected; IsChecked marks the element as selected
            // on the canvas.
            if (element == null || _selectedElements.Contains(element)) return;
            element.IsChecked = true;

            _selectedElements.Add(element);
        }

        private void RemoveSelectedElement(LabelElement element)
        {
            if (_selectedElements != null)
            {
                if (_selectedElements.Contains(element))
                {
                    element.IsChecked = false;
                    _selectedElements.Remove(element);
                }
            }
        }

        private void ClearSelectedElements()
        {
            foreach (var item in _selectedElements)
            {
                item.IsChecked = false;
            }
            _selectedElements.Clear();
        }

        private void ShowSelectedElementsInfo()
        {
            // Only a single selection fills the panel with that element's values; none or several
            // reset it.
            if(_selectedElements.Count == 1)
            {
                var labelElement = _selectedElements.FirstOrDefault();

                SelecteLabelTemplateElement = TemplateModels.FirstOrDefault(a => a.Key == labelElement.LabelTemplateElement.Key);
                TextX = Canvas.GetLeft(labelElement).ToString();
                TextY = Canvas.GetTop(labelElement).ToString();

                SelecteFontName = labelElement.FontName;
                // Font sizes are stored as numbers and listed as text, so 12 matches "12px"; no
                // match leaves the combo empty.
                SelecteFontSize = FontSizes.FirstOrDefault(a => a.ToLower() == labelElement.LabelTemplateElement.FontStyle.FontSize.ToString() + "px");
                // Weights match Content ignoring case, e.g. "bold" finds the Bold option.
                SelecteFontWeight = FontWeights.FirstOrDefault(a => a.Content.ToLower() == labelElement.LabelTemplateElement.FontStyle.FontWeight.ToLower());
                SelecteRotateTransform = labelElement.rotateTransform.Angle.ToString();


                // Barcodes show their height and Custom elements their text; other types clear
                // both boxes.
                if (Enum.TryParse<ElementType>(labelElement.LabelTemplateElement.Type, out var elementType))
                {
                    if (elementType == ElementType.BarCode)
                    {
                        BarCodeHeight = labelElement.BarCodeHeight.ToString();
                    }
                    else if (elementType == ElementType.Custom)
                    {
                        CustomText = labelElement.Text;
                    }
                    else
                    {
                        BarCodeHeight = "";
                        CustomText = "";
                    }
                }
                else
                {
                    BarCodeHeight = "";
                    CustomText = "";
                }

                IsShowLabelName = labelElement.IsShowLabelName;
                Layout = labelElement.Layout;
                CheckSelectedElements(labelElement);
            }
            else
            {
                ResetSelectionInfo();
            }

            // Position and rotation boxes need any selection, font combos all Text/Custom
            // elements, and barcode height all barcodes.
            var hasAnyElements = _selectedElements.IsNotNullAndEmpty();
            view.txtX.IsEnabled = hasAnyElements;
            view.txtY.IsEnabled = hasAnyElements;
            view.elementRoate.IsEnabled = hasAnyElements;

            var fontAvailable = IsFontAvailable;
            view.fontSizeComb.IsEnabled = fontAvailable;
            view.fontWeightComb.IsEnabled = fontAvailable;

            // 更新条码高度输入框的可用状态
            view.barCodeHeight.IsEnabled = IsBarcodeHeightAvailable;
        }

        private void ResetSelectionInfo()
        {
            // Blanks the panel and re-enables all four nudge buttons, since no single element
            // constrains them.
            SelecteLabelTemplateElement = null;
            TextX = "";
            TextY = "";
            SelecteFontName = "";
            SelecteFontSize = null;
            SelecteFontWeight = null;
            SelecteRotateTransform = "";
            BarCodeHeight = "";
            CustomText = "";

            view.btnXReduce.IsEnabled = true;
            view.btbXPlus.IsEnabled = true;
            view.btnYReduce.IsEnabled = true;
            view.btbYPlus.IsEnabled = true;
        }

        private double GetCanvasHeight()
        {
            // Before layout ActualHeight is 0, so the Height set by AdjustWorkAreaSize is used
            // instead.
            return view.workArea.ActualHeight <= 0 ? view.workArea.Height : view.workArea.ActualHeight;
        }

        private (int width, int height) GetSize()
        {
            // Parses "width*height". Examples: "60*40" gives (60, 40); a missing size, a missing
            // '*', or "*40" gives (-1, -1); the custom entry converts SizeWidth and SizeHeight
            // with ToInt.
            if(SelecteLabelSize == null)
            {
                return (-1,-1);
            }
            if (SelecteLabelSize == CustomType)
            {
                return (SizeWidth.ToInt(),SizeHeight.ToInt());
            }
            if(string.IsNullOrEmpty(SelecteLabelSize) || !SelecteLabelSize.Contains("*"))
            {
                return (-1, -1);
            }

            var index = SelecteLabelSize.IndexOf("*");

            // 检查是否含有 '*'
            if (index <= 0 || index >= SelecteLabelSize.Length - 1)
            {
                return (-1, -1);
            }

            try
            {
                var strWidth = SelecteLabelSize.Substring(0, index).ToInt();
                var strHeight = SelecteLabelSize.Substring(index + 1).ToInt();
                return (strWidth,strHeight);
            }
            catch
            {
                return (-1, -1);
            }
        }

        private void Back()
        {
            // Marks the current journal entry with IsGoBack before going back; with no history
            // nothing happens.
            if (ts.CanGoBack)
            {
                ts.CurrentEntry.Parameters.Add("IsGoBack", true);
                ts.GoBack();
            }
        }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always reuse this instance.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The view is the active EditLabelTemplateView in MainSecondRegion.
            view = _regionManager.Regions["MainSecondRegion"].ActiveViews.OfType<EditLabelTemplateView>().FirstOrDefault();

            ts = navigationContext.NavigationService.Journal;
            // Reset on each visit so an edit shows its saved layout first.
            isFirst = true;

            OriginPrintTemplateInfo = navigationContext.Parameters.GetValue<PrintTemplateInfo>("PrintTemplateInfo");
            DefaultPrintTemplateList = navigationContext.Parameters.GetValue<List<PrintTemplate>>("DefaultPrintTemplate");
            var templateData = navigationContext.Parameters.GetValue<List<TemplateDataResp>>("TemplateData");
            // Without presets the page shows a toast and stops before any setup.
            if (DefaultPrintTemplateList == null || DefaultPrintTemplateList.Count == 0)
            {
                Toast.Show(LocalizationHelper.GetStringByValue("默认模板列表为空", "zh-CN"), IconTypeEnum.ErrorMark);
                return;
            }

            // Edits use the preset matching the saved size and style, which may be null; new
            // templates take the first preset.
            if(OriginPrintTemplateInfo != null && !string.IsNullOrEmpty(OriginPrintTemplateInfo.TemplateStyle))
            {
                DefaultPrintTemplate = DefaultPrintTemplateList.FirstOrDefault(a => a.PaperType == OriginPrintTemplateInfo.TemplateSize && a.TemplateStyle == OriginPrintTemplateInfo.TemplateStyle);
            }
            else
            {
                DefaultPrintTemplate = DefaultPrintTemplateList[0];
            }
            if (!string.IsNullOrEmpty(DefaultPrintTemplate?.Content))
            {
                DefaultPrintTemplateContent = JsonConvert.DeserializeObject<PrintTemplateContent>(DefaultPrintTemplate.Content);
            }
            IsEdit = OriginPrintTemplateInfo.Id != 0;
            ShwoCustom = Visibility.Collapsed;
            SelectTemplateModels = new ObservableCollection<TemplateData>();

            // Init must precede InitFonts, which reads ReceiptTemplateInfos' size and style.
            Init();
            InitFonts();
            
            if(templateData != null)
            {
                // Checkbox states come from the working copy's saved Data; a null chain leaves
                // every field unchecked.
                var checkedStates = ReceiptTemplateInfos?.TemplateContent?.Data
                    ?.ToDictionary(x => x.Key, x => x.Checked);

                var list = new List<TemplateData>();
                foreach (var item in templateData)
                {
                    // Field definitions become list entries: ShowType becomes the Type string,
                    // AttrShowMode 1 shows the label, ShowType 2 starts with BarCodeHeight 7, and
                    // fonts default to the first size (8) and weight (Normal).
                    var templateItem = new TemplateData()
                    {
                        Key = item.AttrKey,
                        Name = item?.AttrName,
                        Type = item.ShowType.ToString(),
                        IsShowLabel = item.AttrShowMode == 1,
                        Layout = true,
                        Content = item.DefaultValue,
                        BarCodeHeight = item.ShowType == 2 ? 7 : 0,
                        FontStyle = new FontStyleType()
                        {
                            FontSize = FontSizes.FirstOrDefault().Replace("px", "").ToInt(),
                            FontWeight = FontWeights.FirstOrDefault().Content,
                        },
                        IsChecked = false
                    };
                    

                    if (checkedStates != null && checkedStates.TryGetValue(templateItem.Key, out bool isChecked))
                    {
                        templateItem.IsChecked = isChecked;
                    }

                    list.Add(templateItem);
                }

                // Saved Custom fields are appended because they do not come from the field
                // definitions.
                if(OriginPrintTemplateInfo.TemplateContent != null && OriginPrintTemplateInfo.TemplateContent.Data != null)
                {
                    foreach (var item in OriginPrintTemplateInfo.TemplateContent.Data)
                    {
                        // 自定义文本类型，直接加
                        if (item.Type.ToInt() == ElementType.Custom.ToInt())
                        {
                            list.Add(item);
                        }
                    }
                }
                TemplateModels = new ObservableCollection<TemplateData>(list);
            }
            // Triggers the style setter, which loads the layout; an unchanged value returns at its
            // guard without reloading.
            SelecteLabelType = SelecteLabelTypeOption;
        }
      
        private void Init()
        {
            TemplateName = OriginPrintTemplateInfo.TemplateName;
            // Set on the original before cloning, so the working copy carries it too.
            OriginPrintTemplateInfo.IsCreate = false;
            ReceiptTemplateInfos = OriginPrintTemplateInfo.DeepClone();
            // Title picked by TemplateType 2, 3 or 4; other values keep the previous title.
            if (ReceiptTemplateInfos.TemplateType == 2)
            {
                Title = LocalizationHelper.GetStringByValue("货架标签模板", "zh-CN");
            }
            else if (ReceiptTemplateInfos.TemplateType == 3)
            {
                Title = LocalizationHelper.GetStringByValue("商品标签模板", "zh-CN");
            }
            else if(ReceiptTemplateInfos.TemplateType == 4)
            {
                Title = LocalizationHelper.GetStringByValue("预包装标签模板", "zh-CN");
            }

            // New templates take the preset's size, style, background and content, with IsUsing
            // and IsSystem false, so Save sends status 2 and DefaultType 3.
            if (!IsEdit)
            {
                ReceiptTemplateInfos.TemplateName = TemplateName;
                ReceiptTemplateInfos.TemplateSize = DefaultPrintTemplate.PaperType;
                ReceiptTemplateInfos.TemplateStyle = DefaultPrintTemplate.TemplateStyle;
                ReceiptTemplateInfos.BgUrl = DefaultPrintTemplate.BgUrl;
                ReceiptTemplateInfos.TemplateContent = DefaultPrintTemplateContent;
                ReceiptTemplateInfos.IsUsing = false;
                ReceiptTemplateInfos.IsSystem = false;
            }
        }

        private void ShowCurrentTemplate(bool isLoad = true)
        {
            // Zero width or height, e.g. a custom 0*40, leaves the canvas untouched; (-1, -1)
            // passes on and AdjustWorkAreaSize falls back to 60×40.
            var size = GetSize();
            // 尺寸为0时不做处理
            if (size.width == 0 || size.height == 0)
            {
                return;
            }
            // Clearing removes every element and the selection rectangle at once.
            view.canvas.Children.Clear();
            view.canvas.Background = new SolidColorBrush(Colors.Transparent);
            // Deferred to ContextIdle so the border has been measured before CalculateScaleRatio
            // reads its size.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {

                var wb = AdjustWorkAreaSize(size.width, size.height);
                if(size.width > 0)
                {
                    // The zoom is recomputed only for a positive width.
                    ScaleSlider = CalculateScaleRatio(size.width, size.height); // 自动调整缩放比例
                }
                if (isLoad)
                    LoadLabelElements(wb.Item1, wb.Item2);
                // Custom sizes get no background.
                if(SelecteLabelSize != CustomType)
                    AddBackground(DefaultPrintTemplate.BgUrl); // 添加背景图片

            }, DispatcherPriority.ContextIdle);
            // Runs before the deferred load, refreshing the panel for the selection list as it
            // stands.
            ShowSelectedElementsInfo();
        }

        private void AddBackground(string path)
        {
            LabelPreviewHelper.AddBackgroundInternal(view.canvas, path, BorderWidth, BorderHeight);
        }

        private void LoadLabelElements(int canvasWidth, int canvasHeight)
        {
            // Forwards to ShowLabelElements.
            ShowLabelElements(canvasWidth, canvasHeight);
        }

        /// <summary>
        /// 显示标签元素
        /// </summary>
        /// <param name="canvasWidth">画布宽度</param>
        /// <param name="canvasHeight">画布高度</param>
        private void ShowLabelElements(int canvasWidth, int canvasHeight)
        {
            // 编辑且是第一次
            if (IsEdit && isFirst)
            {
                // The first edit load draws the saved items marked Checked, then clears isFirst so
                // later redraws use presets.
                if (OriginPrintTemplateInfo == null || OriginPrintTemplateInfo?.TemplateContent?.Data == null)
                {
                    return;
                }
                foreach (var item in OriginPrintTemplateInfo.TemplateContent.Data)
                {
                    if (item.Checked)
                    {
                        InjectTestData(item);
                        AddLabelElement(item, true, canvasWidth, canvasHeight, false);
                    }
                }
                isFirst = false;
            }
            else
            {
                // Preset items are localized in place, filled with sample values, then added as
                // clones so canvas edits leave the preset untouched.
                if (DefaultPrintTemplateContent == null || DefaultPrintTemplateContent.Data == null)
                {
                    return;
                }
                foreach (var item in DefaultPrintTemplateContent.Data)
                {
                    if (item.Checked)
                    {
                        // 加载默认的
                        item.Name = LocalizationHelper.GetString(item.Name);
                        InjectTestData(item);
                        AddLabelElement(item.DeepClone(), true, canvasWidth, canvasHeight, false);  // 从默认模板加载的，也是已经转换过的
                    }
                }
            }
        }

        /// <summary>
        /// 注入测试数据到模板项（当TemplateModels中匹配项的Content不为空时）
        /// </summary>
        private void InjectTestData(TemplateData templateItem)
        {
            // Copies the matching field's sample Content onto the item when non-empty. Example: a
            // field with Content "3.50" overwrites the item's Content; an empty one leaves it.
            if (TemplateModels == null || templateItem == null)
                return;

            // 查找TemplateModels中匹配的项
            var testDataItem = TemplateModels.FirstOrDefault(t => t.Key == templateItem.Key);
            if (testDataItem != null && !string.IsNullOrEmpty(testDataItem.Content))
            {
                // 如果匹配的项存在且有Content，则将其Content注入到模板项中
                templateItem.Content = testDataItem.Content;
            }
        }
        private double CalculateScaleRatio(int paperWidth, int paperHeight)
        {
            // Fits the paper inside 92 % of the border. Example: border 632×441 gives 600×400,
            // then 552×368; paper 100×150 gives min(5.52, 2.45) = 2.45, while 60×40 gives 9.2,
            // capped at 7.
            if (paperWidth <= 0 || paperHeight <= 0)
                return 1.0;

            // 获取预览窗口的实际可用宽度
            double workAreaWidth = view?.border?.ActualWidth > 0
                ? view.border.ActualWidth - 32  // 减去左右padding(16+16)
                : 600; // 默认宽度（考虑滚动条和padding）

            // 获取预览窗口的实际可用高度
            double workAreaHeight = view?.border?.ActualHeight > 0
                ? view.border.ActualHeight - 41  // 减去上下占用的高度
                : 400; // 默认高度（考虑滚动条和padding）

            // 计算实际可用区域（使用最大可用空间的92%）
            double availableWidth = workAreaWidth * 0.92;  
            double availableHeight = workAreaHeight * 0.92;

            // 使用浮点数计算确保精度
            double actualWidth = paperWidth * 1.0;
            double actualHeight = paperHeight * 1.0;

            // 计算各个方向的缩放比例
            double scaleX = availableWidth / actualWidth;
            double scaleY = availableHeight / actualHeight;

            // 取最小值确保能完整显示
            double minScale = Math.Min(scaleX, scaleY);

            // 设置合理范围，缩放比例限制在0.5到7倍之间
            minScale = Math.Max(0.5, Math.Min(7.0, minScale));

            // 保留两位小数
            return Math.Round(minScale, 2);
        }

        /// <summary>
        /// 调整工作区大小，返回工作区的宽度和高度
        /// </summary>
        /// <param name="paperWidth"></param>
        /// <param name="paperHeight"></param>
        private Tuple<int, int> AdjustWorkAreaSize(int paperWidth, int paperHeight)
        {
            // 转换异常值处理
            paperWidth = paperWidth <= 0 ? 60 : paperWidth; // 默认60mm宽度
            // Paper values are canvas units; non-positive ones become 60×40, e.g. (-1, -1).
            paperHeight = paperHeight <= 0 ? 40 : paperHeight; // 默认40mm高度

            // 直接使用毫米值作为工作区尺寸，让Canvas根据缩放比例自动调整
            int canvasWidth = paperWidth;
            int canvasHeight = paperHeight;

            // 设置工作区大小和Canvas大小
            view.workArea.Width = canvasWidth;
            view.workArea.Height = canvasHeight;
            SetCanvasSize(canvasWidth, canvasHeight);


            return Tuple.Create(canvasWidth, canvasHeight);
        }

        /// <summary>
        /// 设置画布尺寸
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetCanvasSize(int width, int height)
        {
            // Updates the bound border size, which AddBackground also uses.
            BorderWidth = width;
            BorderHeight = height;
        }

    }
}
