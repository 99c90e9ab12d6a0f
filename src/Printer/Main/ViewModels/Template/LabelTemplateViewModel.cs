/*
 * Lists the label templates of one label type (2, 3 or 4) from the local database and sends edit,
 * add, use and preview actions to other views through region navigation. The type reaches
 * `_lableType` in three ways: navigation parameters that set one of the three check properties, a
 * `LabelPrintingChangeEvent` handled while this view is active, and the view's own commands. Each
 * route ends in `ChangeLabelAnsy`, which rebuilds the lists and template data that the commands
 * pass on. `LoadCmdMthod` runs the service's remote synchronization before that reload, so the
 * reload reads the updated rows. The scroll commands take the `ScrollViewer` as their parameter
 * and keep the up and down button flags in line with its offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Infrastructure.Interfaces;
using Printer.Main.Models.DB;
using Printer.Main.Service;
using Printer.Template.Models;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Spire.Barcode;
using Cashier.UIPro;
using Dapper;
using Printer.Main.Models.Http.Template.Response;
using Printer.Main.Template.Models;
using Printer.Main.Utils;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Mapster;
using Printer.Core.Event;
using Shared.Language.Helper;

namespace Printer.Main.ViewModels.Template
{
    public class LabelTemplateViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 当前导航的历史记录
        /// </summary>
        private IRegionNavigationJournal _navigationJournal;

        private readonly IRegionManager _regionManager;
        private readonly TemplateService _templateService;
        private readonly IEventAggregator _eventAggregator;
        private readonly PrintDicService _printDicService;
        /// <summary>
        /// Set from the "isCanGoBack" navigation parameter; `Back` uses it to choose between
        /// stepping back in the journal and closing the whole region.
        /// </summary>
        private bool _isCanGoBack;
        /// <summary>
        /// When true, `OnNavigatedTo` keeps the label type already selected instead of picking one
        /// from the parameters.
        /// </summary>
        private bool _isGoBack;

        /// <summary>
        /// When true, `ChangeLabelAnsy` may flag the first real template to show its popup, once
        /// per stored dictionary entry.
        /// </summary>
        private bool _isLabelPrintingView;

        private bool _ShowMoveBtn;
        public bool ShowMoveBtn
        {
            get { return _ShowMoveBtn; }
            set
            {
                if (_ShowMoveBtn == value) return;
                _ShowMoveBtn = value;
                OnPropertyChanged(nameof(ShowMoveBtn));
            }
        }

        private bool _IsCheckPriceLabel;
        public bool IsCheckPriceLabel
        {
            get => _IsCheckPriceLabel;
            set
            {
                if (_IsCheckPriceLabel == value) return;
                if (SetProperty(ref _IsCheckPriceLabel, value))
                {
                    // Only switching a flag on stores a type and reloads; clearing a flag changes
                    // nothing, so the flag set last decides `_lableType`.
                    if (_IsCheckPriceLabel)
                    {
                        _lableType = 2;
                        ChangeLabelAnsy();
                    }
                }
            }
        }
        private bool _IsCheckSignLabel;
        public bool IsCheckSignLabel
        {
            get => _IsCheckSignLabel;
            set
            {
                if (_IsCheckSignLabel == value) return;
                if (SetProperty(ref _IsCheckSignLabel, value))
                {
                    if (_IsCheckSignLabel)
                    {
                        _lableType = 3;
                        ChangeLabelAnsy();
                    }
                }
            }
        }
        private bool _IsCheckPrePackLabel;
        public bool IsCheckPrePackLabel
        {
            get => _IsCheckPrePackLabel;
            set
            {
                if (_IsCheckPrePackLabel == value) return;
                if (SetProperty(ref _IsCheckPrePackLabel, value))
                {
                    if (_IsCheckPrePackLabel)
                    {
                        _lableType = 4;
                        ChangeLabelAnsy();
                    }
                }
            }
        }

        private List<TemplateDataResp> _templateDatas;
        public List<TemplateDataResp> TemplateDatas
        {
            get { return _templateDatas; }
            set
            {
                if (Equals(_templateDatas, value)) return;
                _templateDatas = value;
                // Raising a change for `PreviewCmd` lets bindings re-read the command once new
                // template data has arrived.
                OnPropertyChanged(nameof(PreviewCmd));
                OnPropertyChanged(nameof(TemplateDatas));

            }
        }
        /// <summary>
        /// The types used in this class are 2, 3 and 4, with 2 as the starting type;
        /// `CreateTemplateName` also knows 1.
        /// </summary>
        private int _lableType = 2;
        /// <summary>
        /// An unsorted deep copy made on each reload; edits look templates up here by Id, so the
        /// editor never gets an item carrying display-only flags such as `IsShowPopup`.
        /// </summary>
        private List<PrintTemplateInfo> ReceiptTemplateInfoList = new List<PrintTemplateInfo>();
        /// <summary>
        /// Rows with `DefaultType` 1; they are kept out of the displayed list and only passed on to
        /// the editor.
        /// </summary>
        private List<PrintTemplate> DefaultPrintTemplate = new List<PrintTemplate>();
        private List<PrintTemplateInfo> _receiptTemplateInfos = new List<PrintTemplateInfo>();
        public List<PrintTemplateInfo> ReceiptTemplateInfos
        {
            get => _receiptTemplateInfos;
            set
            {
                if (Equals(_receiptTemplateInfos, value)) return;
                _receiptTemplateInfos = value;
                OnPropertyChanged(nameof(ReceiptTemplateInfos));
                // Counts the create placeholder too. For example, the placeholder plus 4 templates
                // gives 5 and shows the buttons; `RefreshMoveBtnState` later replaces this guess
                // with measured heights.
                if (value!=null&&value.Count>4)
                {
                    ShowMoveBtn =true;
                }
                else
                {
                    ShowMoveBtn =false;
                }
            }
        }
        private DelegateCommand _backCommand;
        private ICommand _editTemplateCommand;
        private ICommand _addTemplateCommand;
        private ICommand _usingTemplateCommand;
        private bool _canMoveUp;
        private bool _canMoveDown;
        private bool _showPopupEx;
        /// <summary>
        /// Starts with the title for type 2, the starting value of `_lableType`.
        /// </summary>
        private string _productLabelTemplateTitle = LocalizationHelper.GetStringByValue("货架标签模板");
        public LabelTemplateViewModel(IRegionManager regionManager, TemplateService templateService, IToast toast, IEventAggregator eventAggregator, PrintDicService printDicService) : base(toast)
        {
            _regionManager = regionManager;
            _templateService = templateService;
            _eventAggregator = eventAggregator;
            _printDicService = printDicService;
            Title = LocalizationHelper.GetStringByValue("标签模板设置");
            EditTemplateCommand = new DelegateCommand<PrintTemplateInfo>(EditTemplateMethod);
            UsingTemplateCommand = new DelegateCommand<PrintTemplateInfo>(UsingTemplateMethod);
            AddTemplateCommand = new DelegateCommand<PrintTemplateInfo>(AddTemplateMethod);
        }
        /// <summary>
        /// Returning true lets the region reuse this instance, so fields such as `_lableType` carry
        /// over between visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Pairs with the `Subscribe` at the end of `OnNavigatedTo`, so type-change events
            // reach this view model only while it is shown.
            _eventAggregator.GetEvent<LabelPrintingChangeEvent>().Unsubscribe(OnLabelPrintingChange);
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            ShowMoveBtn = false;
            _navigationJournal = navigationContext.NavigationService.Journal;

            // These two flags are read from the journal's current entry, while `isCanGoBack` and
            // `lableType` come from `navigationContext.Parameters`.
            _isGoBack = navigationContext.NavigationService.Journal.CurrentEntry.Parameters.GetValue<bool>("IsGoBack");
            _isLabelPrintingView = navigationContext.NavigationService.Journal.CurrentEntry.Parameters.GetValue<bool>("isLabelPrintingView");
            if (navigationContext.Parameters.ContainsKey("isCanGoBack"))
            {
                _isCanGoBack = navigationContext.Parameters.GetValue<bool>("isCanGoBack");
            }
            else
            {
                // Without the parameter, `Back` clears the journal and closes the region.
                _isCanGoBack = false;
            }

            if (!_isGoBack)
            {
                // A `lableType` other than 2, 3 or 4 sets no flag, so nothing is reloaded on this
                // path.
                int lableType = 2;
                if (navigationContext.Parameters.ContainsKey("lableType"))
                {
                    lableType = navigationContext.Parameters.GetValue<int>("lableType");
                }
                // The check setters return early when the flag is already true, so arriving with
                // the type whose flag is still set does not reload here. Setting one flag also
                // leaves the other two as they were.
                switch (lableType)
                {
                    case 2:
                        {
                            IsCheckPriceLabel = true;
                            break;
                        }
                    case 3:
                        {
                            IsCheckSignLabel = true;
                            break;
                        }
                    case 4:
                        {
                            IsCheckPrePackLabel = true;
                            break;
                        }
                }
            }
            _eventAggregator.GetEvent<LabelPrintingChangeEvent>().Subscribe(OnLabelPrintingChange);
        }

        /// <summary>
        /// Updates the title and reloads directly, without going through the check properties, so
        /// the check flags stay unchanged. Any other value keeps the old title but still becomes
        /// `_lableType` and triggers a reload.
        /// </summary>
        private void OnLabelPrintingChange(int lableType)
        {
            switch (lableType)
            {
                case 2:
                    ProductLabelTemplateTitle = LocalizationHelper.GetStringByValue("货架标签模板");
                    break;
                case 3:
                    ProductLabelTemplateTitle = LocalizationHelper.GetStringByValue("商品标签模板");
                    break;
                case 4:
                    ProductLabelTemplateTitle = LocalizationHelper.GetStringByValue("预包装标签模板");
                    break;
            }
            _lableType = lableType;
            ChangeLabelAnsy();
        }

        public override async Task LoadCmdMthod()
        {
            // Synchronization runs first so the reload reads the freshly synced database rows.
            await PrintTemplatesSynchronization();
            await ChangeLabelAnsy();
        }
        #region Command

        public ICommand BackCommand
        {
            get { return _backCommand = new DelegateCommand(Back); }
        }
        public ICommand EditTemplateCommand
        {
            get => _editTemplateCommand;
            set
            {
                if (Equals(_editTemplateCommand, value)) return;
                _editTemplateCommand = value;
                OnPropertyChanged(nameof(EditTemplateCommand));
            }
        }
        public ICommand AddTemplateCommand
        {
            get => _addTemplateCommand;
            set
            {
                if (Equals(_addTemplateCommand, value)) return;
                _addTemplateCommand = value;
                OnPropertyChanged(nameof(AddTemplateCommand));
            }
        }
        public ICommand UsingTemplateCommand
        {
            get => _usingTemplateCommand;
            set
            {
                if (Equals(_usingTemplateCommand, value)) return;
                _usingTemplateCommand = value;
                OnPropertyChanged(nameof(UsingTemplateCommand));
            }
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// With `_isCanGoBack` set, this goes back only when the journal has an earlier entry and
        /// otherwise does nothing. Without it, the journal is cleared and `MainSecondRegion` is
        /// closed.
        /// </summary>
        private void Back()
        {
            if (_isCanGoBack)
            {
                if (_navigationJournal.CanGoBack)
                {
                    _navigationJournal.GoBack();
                }
            }
            else
            {
                _navigationJournal.Clear();
                _regionManager.CloseRegion("MainSecondRegion");
            }
        }
        private void EditTemplateMethod(PrintTemplateInfo receipt)
        {
            // Takes the entry from `ReceiptTemplateInfoList` by Id rather than the bound item, and
            // clones it again, so changes made in the editor stay out of this view's lists.
            var ddd = ReceiptTemplateInfoList.FirstOrDefault(a => a.Id == receipt.Id).DeepClone();
            var input = new NavigationParameters
            {
                {"PrintTemplateInfo",ddd},
                {"DefaultPrintTemplate",DefaultPrintTemplate},
                {"TemplateData",TemplateDatas},
            };
            _regionManager.OpenRegin("MainSecondRegion", "EditLabelTemplateView", input);
        }
        private void UsingTemplateMethod(PrintTemplateInfo template)
        {
            // The template is switched only when `CheckUtil.OfflineFuncCheck` returns true.
            if (CheckUtil.OfflineFuncCheck())
            {
                UsingTemplateAnsyMethod(template);
            }
        }
        private async Task UsingTemplateAnsyMethod(PrintTemplateInfo receipt)
        {
            // After the service changes the active template for this type, the list is reloaded so
            // that `IsUsing` reflects the change.
            await _templateService.ChangeReceiptEffect( receipt.TemplateType, receipt.Id.ToLong(0));
            ChangeLabelAnsy();

        }
        private void AddTemplateMethod(PrintTemplateInfo template)
        {
            // A null parameter falls back to the create placeholder; any real template returns
            // below without opening the editor.
            if (template == null)
            {
               template= ReceiptTemplateInfos.FirstOrDefault(a => a.IsCreate);
            }
            
            if (!template.IsCreate)
            {
                return;
            }
            // These assignments change the placeholder held in `ReceiptTemplateInfos` itself; the
            // editor receives a deep copy.
            template.TemplateName = CreateTemplateName(_lableType); 
            template.TemplateType =_lableType;
            var input = new NavigationParameters
            {
                {"PrintTemplateInfo", template.DeepClone()},
                {"DefaultPrintTemplate",DefaultPrintTemplate},
                {"TemplateData",TemplateDatas},
            };
            _regionManager.OpenRegin("MainSecondRegion", "EditLabelTemplateView", input);
        }

        /// <summary>
        /// Builds a template name from the localized base for the type plus a two-digit suffix that
        /// no listed template uses yet.
        /// </summary>
        private string CreateTemplateName(int type)
        {
            string TemplateName = LocalizationHelper.GetStringByValue("收银小票模板");
            switch (type)
            {
                case 1:
                    TemplateName = LocalizationHelper.GetStringByValue("收银小票模板");
                    break;
                case 2:
                    TemplateName = LocalizationHelper.GetStringByValue("货架标签模板");
                    break;
                case 3:
                    TemplateName = LocalizationHelper.GetStringByValue("商品标签模板");
                    break;
                case 4:
                    TemplateName = LocalizationHelper.GetStringByValue("预包装标签模板");
                    break;
                default:
                    TemplateName = LocalizationHelper.GetStringByValue("收银小票模板");
                    break;
            }
            // Trace: if base01 and base02 exist, the loop tries base01 again (index 1), then
            // base02, then base03, which is free and is returned. From index 10 on, the suffix has
            // no leading zero.
            var newTemplateName = TemplateName + "01";
            var index = 1;
            while (ReceiptTemplateInfos.FirstOrDefault(t => t.TemplateName == newTemplateName) != null)
            {
                if(index<10)
                {
                    newTemplateName = TemplateName+ "0"+index;
                }
                else
                {
                    newTemplateName = TemplateName+ index;
                }
                index++;
            }

            return newTemplateName;
        }

        /// <summary>
        /// Rebuilds everything for `_lableType`: the display list, its unsorted copy, the default
        /// templates and the template data. Status 1 marks a template in use, `DefaultType` 2 marks
        /// a system template, and each row's `Content` JSON becomes its `TemplateContent`.
        /// </summary>
        private async Task ChangeLabelAnsy()
        {
            // The create placeholder is always first, so the list has at least one entry even when
            // the query returns null.
            var ListDataTemp = new List<PrintTemplateInfo>() { new PrintTemplateInfo() { IsCreate = true } };
            // Reset on each reload so defaults from the previous type do not carry over.
            DefaultPrintTemplate = new List<PrintTemplate>();

            var dbTemplates = _templateService.QueryPrintTemplateByDB(_lableType);
            if (dbTemplates != null)
            {
                foreach (var item in dbTemplates)
                {
                    if (item.DefaultType == 1)
                    {
                        DefaultPrintTemplate.Add(item);
                        continue;
                    }

                    PrintTemplateInfo printTemplate = new PrintTemplateInfo();
                    printTemplate.Id = item.Id;
                    printTemplate.TemplateName = item.TemplateName;
                    printTemplate.TemplateType = item.TemplateType;
                    printTemplate.TemplateSize = item.PaperType;
                    printTemplate.TemplateStyle = item.TemplateStyle;
                    printTemplate.BgUrl = item.BgUrl;
                    printTemplate.IsUsing = item.TemplatePrintStatus == 1;
                    printTemplate.IsCreate = false;
                    printTemplate.IsSystem = item.DefaultType == 2;
                    var content = JsonConvert.DeserializeObject<PrintTemplateContent>(item.Content);
                    printTemplate.TemplateContent = content;
                    ListDataTemp.Add(printTemplate);
                }
            }

            // The copy is taken before sorting and before the popup flag is set.
            ReceiptTemplateInfoList = ListDataTemp.DeepClone();
            // Order: the placeholder, then templates in use, then system templates, then the rest.
            // `OrderBy` is stable, so database order holds within each group; for example, rows
            // [custom A, system B in use, system C] become [placeholder, B, C, A].
            this.ReceiptTemplateInfos = ListDataTemp.OrderBy(a => a.IsCreate ? 0 : 1).ThenBy(a => a.IsUsing ? 0 : 1).ThenBy(a => a.IsSystem ? 0 : 1).ToList();
            if (_isLabelPrintingView)
            {
                var LabelTemplatePopupInfo = _printDicService.SelectPrintDicByDB("LabelTemplatePopup");
                // The popup is shown only when the dictionary has no value for
                // "LabelTemplatePopup". Storing "1" afterwards means later reloads skip this step.
                if (string.IsNullOrEmpty(LabelTemplatePopupInfo?.Value))
                {
                    LabelTemplatePopupInfo = new PrintDic() { key = "LabelTemplatePopup", Value = "1" };
                    var popupTemplate = ReceiptTemplateInfos.Where(a => !a.IsCreate).FirstOrDefault();
                    if (popupTemplate != null)
                    {
                        popupTemplate.IsShowPopup = true;
                    }
                    _printDicService.AddPrintDicByDB(LabelTemplatePopupInfo);
                }
            }
            // Loaded last; its setter raises a change for `PreviewCmd`, which the preview and
            // editor bindings depend on.
            TemplateDatas = _templateService.QueryPrintTTemplateDataByDB(_lableType);
        }
        

        #endregion

        #region 检查小票模板使用最新打印机远程同步

        public async Task PrintTemplatesSynchronization()
        {
            // The three service steps run one after another, each awaited before the next starts.
            await _templateService.PrintTemplatesSynchronization(1);
            await _templateService.SystemPrintTemplatesSynchronization();
            await _templateService.GetTemplatePrintAttrList();
        }
        #endregion

        #region ScrollViewer 上下滚动按钮
        public bool CanMoveUp
        {
            get => _canMoveUp; set
            {
                if (_canMoveUp == value) return;
                _canMoveUp = value;
                OnPropertyChanged(nameof(CanMoveUp));
            }
        }
        public bool CanMoveDown
        {
            get => _canMoveDown; set
            {
                if (_canMoveDown == value) return;
                _canMoveDown = value;
                OnPropertyChanged(nameof(CanMoveDown));
            }
        }
        public ICommand ScrollChangedCommand
        {
            get
            {
                // Each read of this property creates a new command around `RefreshMoveBtnState`.
                return new DelegateCommand<object>(obj =>
                {
                    if (obj is ScrollViewer sv)
                    {
                        RefreshMoveBtnState(sv);
                    }
                });
            }
        }
        public ICommand MoveUpCmd
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    if (obj is ScrollViewer sv)
                    {
                        // Moves up by 100 offset units, then recomputes the button flags from the
                        // new position.
                        sv.ScrollToVerticalOffset(sv.VerticalOffset - 100);
                        RefreshMoveBtnState(sv);
                    }
                });
            }
        }
        public ICommand MoveDownCmd
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    if (obj is ScrollViewer sv)
                    {
                        sv.ScrollToVerticalOffset(sv.VerticalOffset + 100);
                        RefreshMoveBtnState(sv);
                    }
                });
            }
        }
        private void RefreshMoveBtnState(ScrollViewer sv)
        {
            // Up is disabled at the top, and down is disabled once the offset reaches
            // `ScrollableHeight`. The buttons are shown only while the content is taller than the
            // viewport, which overrides the count rule in `ReceiptTemplateInfos`.
            CanMoveUp = sv.VerticalOffset > 0;
            CanMoveDown = sv.VerticalOffset < sv.ScrollableHeight;
            ShowMoveBtn = sv.ExtentHeight > sv.ViewportHeight;
        }
        #endregion

        public bool ShowPopupEx
        {
            get { return _showPopupEx; }
            set
            {
                if (_showPopupEx == value) return;
                _showPopupEx = value;
                OnPropertyChanged(nameof(ShowPopupEx));
            }
        }
        public string ProductLabelTemplateTitle
        {
            get => _productLabelTemplateTitle;
            set
            {
                if (string.Equals(_productLabelTemplateTitle, value, StringComparison.Ordinal)) return;
                _productLabelTemplateTitle = value;
                OnPropertyChanged(nameof(ProductLabelTemplateTitle));
            }
        }

        private DelegateCommand _openLabelTemplateViewCommand;
        public ICommand OpenLabelTemplateViewCommand
        {
            get
            {
                // Created on first use and then cached.
                return _openLabelTemplateViewCommand ?? (_openLabelTemplateViewCommand = new DelegateCommand(OnOpenLabelTemplateViewMethod));
            }
        }

        /// <summary>
        /// Navigates `MainSecondRegion` to "LabelTemplateView" with the current type, and with
        /// `isCanGoBack` true so that `Back` returns through the journal.
        /// </summary>
        private void OnOpenLabelTemplateViewMethod()
        {
            NavigationParameters keys = new NavigationParameters();
            keys.Add("lableType", _lableType);
            keys.Add("isCanGoBack", true);

            _regionManager.RequestNavigate("MainSecondRegion", "LabelTemplateView", keys);
        }


        private DelegateCommand<PrintTemplateInfo> previewCmd;
        public ICommand PreviewCmd
        {
            get
            {
                return previewCmd ?? (previewCmd = new DelegateCommand<PrintTemplateInfo>(PreviewMethod));
            }
        }
        private void PreviewMethod(PrintTemplateInfo receipt)
        {
            // The create placeholder has no content, so there is nothing to preview.
            if (receipt.IsCreate)
            {
                return;
            }
            var input = new NavigationParameters
            {
                { "PrintTemplateInfo",receipt },
                {"TemplateData",TemplateDatas}
            };

            // The preview opens in the "MaskHost" region, not in `MainSecondRegion`, which still
            // holds this view.
            _regionManager.OpenRegin("MaskHost", "LabelTemplatePreviewView", input);
        }

    }
}
