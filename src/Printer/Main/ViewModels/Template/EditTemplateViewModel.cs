/*
 * View model for a receipt-template editor page driven by Prism navigation. On arrival it reads
 * the original template info, a default template and sample field values from the navigation
 * parameters, and Init builds a DeepClone working copy (ReceiptTemplateInfos) that the preview
 * binds to, with TemplateModels holding its field list. The view hands back the preview and
 * settings scroll viewers plus the preview's text areas, so a click in one panel highlights and
 * scrolls the other. Each layout change writes TemplateModels into the working copy and swaps in a
 * fresh DeepClone so bindings refresh. Further commands save through TemplateService, delete,
 * restore the default layout, rename, and test-print with sample order data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.UIPro.Windows;
using Infrastructure;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Newtonsoft.Json;

using Prism.Commands;
using Prism.Regions;

using Printer.Core;
using Printer.Core.Enums;
using Printer.Core.Models.PrintTemplate;
using Printer.Main.Extensions;
using Printer.Main.Models.DB;
using Printer.Main.Models.Http.Template.Request;
using Printer.Main.Models.Http.Template.Response;
using Printer.Main.Service;
using Printer.Main.Template.Models;
using Printer.Main.Utils;
using Printer.Template.Contorl;
using Printer.Template.Models;
using Printer.Template.Receipt.Template;

using Shared.Language.Helper;
using Shared.Language.Strings;

namespace Printer.Main.ViewModels.Template;

/// <summary>
/// Because IsNavigationTarget returns true, Prism reuses an existing instance for navigation to
/// this view, and OnNavigatedTo then rereads every parameter and reruns Init.
/// </summary>
public class EditTemplateViewModel : BaseViewModel, INavigationAware
{
    /// <summary>
    /// 当前导航的历史记录
    /// </summary>
    private IRegionNavigationJournal journal;

    #region 属性

    /// <summary>
    /// Sends the content built by TestPrint to the printer.
    /// </summary>
    private readonly PrinterVisualService _printerVisualService;
    /// <summary>
    /// Preview text areas reported by InfoCommand; CheckedMethod searches them for a TicketType and
    /// its StartPoint. Null until InfoCommand runs.
    /// </summary>
    private List<TemplateTextArea> textAreas;
    private readonly TemplateService _templateService;
    private readonly IRegionManager _regionManager;

    /// <summary>
    /// Default template whose Content JSON supplies the layout for a new template in Init and for
    /// ReCover.
    /// </summary>
    private PrintTemplate _defaultPrintTemplate;
    /// <summary>
    /// Template as received on navigation; its Id decides edit versus create and is the Id used by
    /// save and delete.
    /// </summary>
    private PrintTemplateInfo _OriginPrintTemplateInfo;
    /// <summary>
    /// Working copy the preview renders and SavePrintTemplate serializes.
    /// </summary>
    private PrintTemplateInfo _ReceiptTemplateInfos;
    private bool _isEdit;

    public IRegionManager TRegionManager => _regionManager;


    private PrintTemplate DefaultPrintTemplate
    {
        get => _defaultPrintTemplate;
        set
        {
            // Static Equals returns true for the same reference, so reassigning the current
            // instance raises no notification.
            if (Equals(_defaultPrintTemplate, value))
                return;
            _defaultPrintTemplate = value;
            // ReCoverCommand's getter builds a new DelegateCommand on each read, so raising its
            // change makes bindings fetch a fresh command.
            OnPropertyChanged(nameof(ReCoverCommand));
            OnPropertyChanged(nameof(DefaultPrintTemplate));
        }
    }

    private PrintTemplateInfo OriginPrintTemplateInfo
    {
        get => _OriginPrintTemplateInfo;
        set
        {
            if (Equals(_OriginPrintTemplateInfo, value))
                return;
            _OriginPrintTemplateInfo = value;
            OnPropertyChanged(nameof(ReCoverCommand));
            OnPropertyChanged(nameof(OriginPrintTemplateInfo));
        }
    }

    /// <summary>
    /// Sample attribute values from navigation; TestPrint is the only reader.
    /// </summary>
    public List<TemplateDataResp> TemplateDatas
    {
        get => _TemplateData;
        set
        {
            if (Equals(_TemplateData, value))
                return;
            _TemplateData = value;
            OnPropertyChanged(nameof(TemplateDatas));
        }
    }

    public PrintTemplateInfo ReceiptTemplateInfos
    {
        get => _ReceiptTemplateInfos;
        set
        {
            // ChangedView and ChangedMethod assign a DeepClone result instead of the current
            // instance, because the same instance would return here without notifying the preview.
            if (Equals(_ReceiptTemplateInfos, value))
                return;
            _ReceiptTemplateInfos = value;
            OnPropertyChanged(nameof(ReCoverCommand));
            OnPropertyChanged(nameof(ClickCommand));
            OnPropertyChanged(nameof(ReceiptTemplateInfos));
        }
    }
    /// <summary>
    /// True while the name editor is open; UpdateNameMethod sets it, confirm and cancel clear it.
    /// </summary>
    public bool IsShowTemplateName
    {
        get => _IsShowTemplateName;
        set
        {
            if (_IsShowTemplateName == value)
            {
                return;
            }
            SetProperty(ref _IsShowTemplateName, value);
        }
    }

    private string _TemplateName = string.Empty;
    /// <summary>
    /// Edit buffer for the name; it reaches ReceiptTemplateInfos only through
    /// ConfirmTemplateNameMethod.
    /// </summary>
    public string TemplateName
    {
        get => _TemplateName;
        set
        {
            if (string.Equals(_TemplateName, value, StringComparison.Ordinal))
            {
                return;
            }
            SetProperty(ref _TemplateName, value);
        }
    }

    /// <summary>
    /// Field list shown in the settings panel; ChangedView copies this list into the working copy
    /// before cloning, which is how item edits reach the preview.
    /// </summary>
    public List<TemplateData> TemplateModels
    {
        get => _TemplateModels;
        set
        {
            if (Equals(_TemplateModels, value))
                return;
            _TemplateModels = value;
            OnPropertyChanged(nameof(ClickCommand));
            OnPropertyChanged(nameof(TemplateModels));
        }
    }

    /// <summary>
    /// True when the original Id is nonzero; Init branches on it, so it must be set before Init
    /// runs.
    /// </summary>
    public bool IsEdit
    {
        get => _isEdit;
        set
        {
            if (_isEdit == value)
                return;
            _isEdit = value;
            OnPropertyChanged(nameof(IsEdit));
        }
    }

    #endregion

    #region 构造函数

    /// <summary>
    /// These commands are created once here, unlike the expression-bodied command properties that
    /// create a new instance on every read.
    /// </summary>
    public EditTemplateViewModel(IRegionManager regionManager,
        PrinterVisualService printerVisualService, TemplateService templateService, IToast toast) : base(toast)
    {
        _templateService = templateService;
        _printerVisualService = printerVisualService;
        _regionManager = regionManager;
        Title = Strings.ReceiptTemplate;
        ChangedCommand = new DelegateCommand(ChangedMethod);
        SaveCommand = new DelegateCommand(SaveMethod);
        DeleteCommand = new DelegateCommand(DeleteMethod);
        UpdateTemplateNameCommand = new DelegateCommand(UpdateNameMethod);
        ConfirmTemplateNameCommand = new DelegateCommand(ConfirmTemplateNameMethod);
        CancerTemplateNameCommand = new DelegateCommand(CancerTemplateNameMethod);
        CheckedCommand = new DelegateCommand<TemplateData>(CheckedMethod);
    }

    #endregion

    #region INavigationAware

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    /// <inheritdoc />
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    /// <inheritdoc />
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Kept for Back; null until the first OnNavigatedTo.
        journal = navigationContext.NavigationService.Journal;
        // Keys are the nameof strings "PrintTemplateInfo", "DefaultPrintTemplate" and
        // "TemplateData"; the sender must use the same text.
        OriginPrintTemplateInfo =
            navigationContext.Parameters.GetValue<PrintTemplateInfo>(nameof(PrintTemplateInfo));
        DefaultPrintTemplate =
            navigationContext.Parameters.GetValue<PrintTemplate>(nameof(DefaultPrintTemplate));
        TemplateDatas =
            navigationContext.Parameters.GetValue<List<TemplateDataResp>>(nameof(TemplateData));

        // An Id of 0 marks a new template; a null PrintTemplateInfo parameter would throw here.
        IsEdit = OriginPrintTemplateInfo.Id != 0;
        Init();
    }

    #endregion

    #region Commands

    private ICommand _ChangedCommand;
    private ICommand _CheckedCommand;
    private ICommand _SaveCommand;
    private ICommand _DeleteCommand;
    private ICommand _UpdateTemplateNameCommand;
    private ICommand _CancerTemplateNameCommand;
    private ICommand _ConfirmTemplateNameCommand;

    /// <summary>
    /// Each read stores a new DelegateCommand in backCommand.
    /// </summary>
    public ICommand BackCommand => backCommand = new DelegateCommand(Back);

    public ICommand ChangedCommand
    {
        get => _ChangedCommand;
        set
        {
            if (Equals(_ChangedCommand, value))
                return;
            _ChangedCommand = value;
            OnPropertyChanged(nameof(ChangedCommand));
        }
    }

    public ICommand CheckedCommand
    {
        get => _CheckedCommand;
        set
        {
            if (Equals(_CheckedCommand, value))
                return;
            _CheckedCommand = value;
            OnPropertyChanged(nameof(CheckedCommand));
        }
    }


    public ICommand SaveCommand
    {
        get => _SaveCommand;
        set
        {
            if (Equals(_SaveCommand, value))
                return;
            _SaveCommand = value;
            OnPropertyChanged(nameof(SaveCommand));
        }
    }

    public ICommand DeleteCommand
    {
        get => _DeleteCommand;
        set
        {
            if (Equals(_DeleteCommand, value))
                return;
            _DeleteCommand = value;
            OnPropertyChanged(nameof(DeleteCommand));
        }
    }

    public ICommand UpdateTemplateNameCommand
    {
        get => _UpdateTemplateNameCommand;
        set
        {
            if (Equals(_UpdateTemplateNameCommand, value))
                return;
            _UpdateTemplateNameCommand = value;
            OnPropertyChanged(nameof(UpdateTemplateNameCommand));
        }
    }

    public ICommand CancerTemplateNameCommand
    {
        get => _CancerTemplateNameCommand;
        set
        {
            if (Equals(_CancerTemplateNameCommand, value))
                return;
            _CancerTemplateNameCommand = value;
            OnPropertyChanged(nameof(CancerTemplateNameCommand));
        }
    }

    public ICommand ConfirmTemplateNameCommand
    {
        get => _ConfirmTemplateNameCommand;
        set
        {
            if (Equals(_ConfirmTemplateNameCommand, value))
                return;
            _ConfirmTemplateNameCommand = value;
            OnPropertyChanged(nameof(ConfirmTemplateNameCommand));
        }
    }

    DelegateCommand backCommand;

    DelegateCommand reCoverCommand;

    /// <summary>
    /// Recreated on every read, like BackCommand; setters that raise ReCoverCommand cause bindings
    /// to pick up the new instance.
    /// </summary>
    public ICommand ReCoverCommand => reCoverCommand = new DelegateCommand(ReCover);

    /// <summary>
    /// Navigates back only when the journal has a previous entry, first adding an IsGoBack flag to
    /// the current entry's parameters; otherwise nothing happens.
    /// </summary>
    private void Back()
    {
        if (journal.CanGoBack)
        {
            journal.CurrentEntry.Parameters.Add("IsGoBack", true);
            journal.GoBack();
        }
    }

    /// <summary>
    /// Same steps as ChangedView: push the field list into the working copy, then replace it with a
    /// new clone so the preview redraws.
    /// </summary>
    private void ChangedMethod()
    {
        ReceiptTemplateInfos.TemplateContent.Data = TemplateModels;
        ReceiptTemplateInfos = ReceiptTemplateInfos.DeepClone();
    }

    /// <summary>
    /// Saving is skipped when OfflineFuncCheck fails; the save task is started without being
    /// awaited, so its outcome is handled inside SavePrintTemplate.
    /// </summary>
    private void SaveMethod()
    {
        if (!CheckUtil.OfflineFuncCheck())
        {
            return;
        }
        _ = SavePrintTemplate();
    }

    private async Task SavePrintTemplate()
    {
        // Mapping: IsUsing gives status 1, otherwise 2; IsSystem gives DefaultType 2, otherwise 3;
        // TemplateType is fixed at 1 and Version is the current UTC time in Unix milliseconds as
        // text.
        TemplatePrintSaveReq templatePrintSaveReq = new TemplatePrintSaveReq
        {
            TemplateType = 1,
            TemplateName = ReceiptTemplateInfos.TemplateName,
            TemplatePrintStatus = ReceiptTemplateInfos.IsUsing ? 1 : 2,
            DefaultType = ReceiptTemplateInfos.IsSystem ? 2 : 3,
            Version = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString()
        };
        //编辑
        if (OriginPrintTemplateInfo.Id > 0)
        {
            // Edit path: selection flags are cleared before the confirmation box, so cancelling
            // still leaves every item with IsChecked false.
            ReceiptTemplateInfos.TemplateContent.Data.ForEach(a => { a.IsChecked = false; });
            if (!CyMessageBox.Show(
                    LocalizationHelper.GetStringByValue("是否保存模板", "zh-CN"),
                    LocalizationHelper.GetStringByValue("您已对模板进行了调整,是否保存?", "zh-CN"),
                    CyMessageBoxButton.OKCancel,
                    Strings.Common_Save, Strings.Common_Cancel))
            {
                return;
            }

            // Only an existing template sends its Id; a new one sends none and is forced to
            // DefaultType 3 whatever IsSystem says.
            templatePrintSaveReq.Id = OriginPrintTemplateInfo.Id;
        }
        else
        {
            templatePrintSaveReq.DefaultType = 3;
        }
        // Runs for both paths so the serialized content carries IsChecked as false on every item.
        foreach (var data in ReceiptTemplateInfos.TemplateContent.Data) data.IsChecked = false;
        templatePrintSaveReq.Content = JsonConvert.SerializeObject(ReceiptTemplateInfos.TemplateContent);

        // AddTemplateAsync serves both create and update; success navigates back, failure shows a
        // toast and stays on the page.
        var isAdded = await _templateService.AddTemplateAsync(templatePrintSaveReq);
        if (isAdded)
            Back();
        else
            Toast.Show(LocalizationHelper.GetStringByValue("添加失败", "zh-CN"));
    }

    /// <summary>
    /// Order of checks: offline check, then confirmation, then the in-use check, so the user
    /// confirms before learning an in-use template cannot be deleted. A failed delete shows
    /// nothing.
    /// </summary>
    private async void DeleteMethod()
    {
        if (!CheckUtil.OfflineFuncCheck())
        {
            return;
        }
        if (CyMessageBox.Show(Strings.Common_Tip,
                Strings.Confirm_Deletion,
                CyMessageBoxButton.OKCancel, Strings.Common_Confirm, Strings.Common_Cancel))
        {
            if (OriginPrintTemplateInfo.IsUsing)
            {
                Toast.Show(LocalizationHelper.GetStringByValue("当前模板正在使用，无法删除", "zh-CN"));
                return;
            }

            var isDeleted = await _templateService.DeleteTemplateAsync(OriginPrintTemplateInfo.Id);
            if (isDeleted)
            {
                Toast.Show(Strings.DeleteSuccess);
                Back();
            }
        }
    }

    /// <summary>
    /// Restores the default layout after confirmation; any exception, such as from parsing
    /// DefaultPrintTemplate.Content, is logged and the page keeps its current state.
    /// </summary>
    private void ReCover()
    {
        try
        {
            if (!CyMessageBox.Show(LocalizationHelper.GetStringByValue("是否恢复默认排版", "zh-CN"),
                    LocalizationHelper.GetStringByValue("恢复默认后，当前编辑的模版数据将会被清除", "zh-CN"),
                    CyMessageBoxButton.OKCancel,
                    Strings.Confirm2, Strings.Common_Cancel))
                return;
            // If the JSON is the literal null, content is null and reading content.Data throws
            // into the catch below.
            var content = JsonConvert.DeserializeObject<PrintTemplateContent>(DefaultPrintTemplate.Content)!;


            // Assigned before ReceiptTemplateInfos so the settings panel and preview both move to
            // the default data list.
            TemplateModels = content.Data;
            // The working copy becomes the original object itself, not a clone, so the next lines
            // also change OriginPrintTemplateInfo's content, type and IsCreate.
            ReceiptTemplateInfos = OriginPrintTemplateInfo;
            ReceiptTemplateInfos.TemplateContent = content;
            ReceiptTemplateInfos.TemplateType = 1;
            ReceiptTemplateInfos.IsCreate = false;
            ReceiptTemplateInfos.IsSystem = OriginPrintTemplateInfo.IsSystem;
        }
        catch (Exception e)
        {
            _logger.Error(e, "recover template");
        }
    }

    /// <summary>
    /// Recreated on every read, like the other expression-bodied commands.
    /// </summary>
    public ICommand TestPrintCommand => testPrintCommand = new(TestPrint);
    DelegateCommand testPrintCommand;

    /// <summary>
    /// Builds a sample order from TemplateDatas, mapping each AttrKey through ToPrintKeyType; each
    /// item fills at most one field because every branch ends with continue, and a repeated key
    /// overwrites the earlier value. Product fields arrive as comma-separated lists matched by
    /// position.
    /// </summary>
    private async void TestPrint()
    {
        var order = new OrderTemplate();
        var channelProduct = new List<PrintProduct>();

        string[] PROD_NAME = null;
        string[] ProdUnitAmt = null;
        string[] ProdPrice = null;
        string[] SaleQuantity = null;
        string[] ProdSubtotalAmt = null;
        string[] UnitName = null;

        //取出数据
        foreach (var item in TemplateDatas)
        {
            // Unrecognized keys fall through every check and are ignored.
            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.OrderTime)
            {
                order.OrderTime = item.DefaultValue;
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.OrderCode)
            {
                order.OrderNo = item.DefaultValue;
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.CashierNickName)
            {
                order.CashierName = item.DefaultValue;
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.PROD_NAME)
            {
                // Empty pieces are dropped, so "Tea,,Cake" gives two names, which also shifts
                // positions against the other lists.
                PROD_NAME = item.DefaultValue.Split(',',
                    StringSplitOptions.RemoveEmptyEntries);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.ProdUnitAmt)
            {
                ProdUnitAmt = item.DefaultValue.Split(',',
                    StringSplitOptions.RemoveEmptyEntries);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.ProdPrice)
            {
                ProdPrice = item.DefaultValue.Split(',',
                    StringSplitOptions.RemoveEmptyEntries);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.SaleQuantity)
            {
                SaleQuantity = item.DefaultValue.Split(',',
                    StringSplitOptions.RemoveEmptyEntries);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.ProdSubtotalAmt)
            {
                ProdSubtotalAmt = item.DefaultValue.Split(',',
                    StringSplitOptions.RemoveEmptyEntries);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.UnitName)
            {
                UnitName = item.DefaultValue.Split(',',
                    StringSplitOptions.RemoveEmptyEntries);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.ProdNum)
            {
                // Numeric fields pass 0 as the default value to the conversion extensions.
                order.ProdNum = item.DefaultValue.ToDouble(0d);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.ActualAmt)
            {
                order.Amt = item.DefaultValue.ToDecimal(decimal.Zero);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.DiscoutTotalAmount)
            {
                order.DiscAmt = item.DefaultValue.ToDecimal(decimal.Zero);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.ActuallyPaid)
            {
                order.PaidAmt = item.DefaultValue.ToDecimal(decimal.Zero);
                continue;
            }

            // Expects "name:amount" pairs separated by commas; "Cash:10.5,Card:3" gives two
            // PayFlow entries, Cash 10.5 and Card 3. A piece without a colon or with an amount
            // decimal.TryParse rejects is skipped.
            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.PayFlow)
            {
                List<PayFlow> payFlows = new List<PayFlow>();
                foreach (var str in item.DefaultValue.Split(',',
                             StringSplitOptions.RemoveEmptyEntries))
                {
                    var data = str.Split(':',
                        StringSplitOptions.RemoveEmptyEntries);
                    if (data.Length < 2) continue;
                    var id = data[0].Trim();
                    if (decimal.TryParse(data[1].Trim(), out decimal amt))
                    {
                        payFlows.Add(new PayFlow
                        {
                            PayName = id, PaidAmt = amt
                        });
                    }
                }

                order.PayFlowList = payFlows;
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.MemberName)
            {
                // MemberNo gets a fixed literal, set only when a MemberName key is present.
                order.MemberNo = "13123123123";
                order.ConsumerName = item.DefaultValue;
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.MemberPhone)
            {
                order.ConsumerPhone = item.DefaultValue;
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.UesMemberPoints)
            {
                order.UesPoints = item.DefaultValue.ToInt(0);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.PreferentialPrice)
            {
                // Builds a one-entry discount list carrying the sample amount.
                order.DiscDetailList = new List<PrintDisc>()
                {
                    new PrintDisc()
                        { ActivityType = "11", DiscAmt = item.DefaultValue.ToDecimal(decimal.Zero) }
                };
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.AuthorizedRewardPoints)
            {
                order.GivePoints = item.DefaultValue.ToDecimal(decimal.Zero);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.AccumulatedPoints)
            {
                order.MemberPoints = item.DefaultValue.ToInt(0);
                continue;
            }

            if (item.AttrKey.ToPrintKeyType() == PrintKeyType.MemberBalance)
            {
                order.MemberBalance = item.DefaultValue.ToDecimal(decimal.Zero);
                continue;
            }
        }

        //创建商品信息
        if (PROD_NAME != null && PROD_NAME.Length > 0)
        {
            // PROD_NAME sets the product count; the other lists fill by index with fallbacks. A
            // null list makes i < list?.Length compare against null, which is false, so the
            // fallback is used. Names "A,B" with prices "5" give A at price 5 and B at "0", both
            // with quantity "1".
            for (int i = 0; i < PROD_NAME.Length; i++)
            {
                var product = new PrintProduct
                {
                    ProductName = PROD_NAME[i],
                    ProdUnitAmt = i < ProdUnitAmt?.Length
                        ? ProdUnitAmt[i]
                        : "0",
                    ProdPrice = i < ProdPrice?.Length ? ProdPrice[i] : "0",
                    SaleQuantity = i < SaleQuantity?.Length
                        ? SaleQuantity[i]
                        : "1",
                    ProdSubtotalAmt = i < ProdSubtotalAmt?.Length
                        ? ProdSubtotalAmt[i].ToDecimal(decimal.Zero)
                        : decimal.Zero,
                    UnitName = i < UnitName?.Length ? UnitName[i] : "0"
                };

                channelProduct.Add(product);
            }
        }

        // Empty when no product names were supplied; the content built next reads the current
        // working copy, so a test print reflects unsaved edits.
        order.ProdDetailList = channelProduct;

        //生成模板
        var content = new TemplatePrintContent(ReceiptTemplateInfos, order).GetContent();


        //打印
        _printerVisualService.Print(content);
    }

    #endregion

    #region TemplateContorl

    /// <summary>
    /// Backing field for IsShowTemplateName.
    /// </summary>
    private bool _IsShowTemplateName;
    private List<TemplateData> _TemplateModels;
    /// <summary>
    /// sv is the preview scroll viewer from ScrollChangedCommand; svSetting is the settings list
    /// from ScrollSettingCommand.
    /// </summary>
    private ScrollViewer sv;
    private ScrollViewer svSetting;


    private DelegateCommand<TemplateTextArea> clickCommand;
    /// <summary>
    /// Recreated on every read; ReceiptTemplateInfos and TemplateModels raise its change so
    /// bindings refetch it.
    /// </summary>
    public ICommand ClickCommand => clickCommand = new DelegateCommand<TemplateTextArea>(Click);

    /// <summary>
    /// Handles a click on a preview text area. Null clears the highlight on every item. A hidden
    /// area clears highlights, unchecks matching required items and returns without redrawing. A
    /// visible area highlights matching items, scrolls the settings list to the match and then
    /// redraws through ChangedView.
    /// </summary>
    private void Click(TemplateTextArea textArea)
    {
        if (textArea == null)
        {
            foreach (var templateData in TemplateModels)
            {
                templateData.IsChecked = false;
                if (templateData.Key.ToPrintKeyType() == textArea?.TicketType)
                {
                    templateData.Checked = false;
                }
            }
        }
        else
        {
            if (!textArea.IsShow)
            {
                foreach (var templateData in TemplateModels)
                {
                    templateData.IsChecked = false;
                    if (templateData.Key.ToPrintKeyType() == textArea.TicketType &&
                        templateData.Required)
                    {
                        templateData.Checked = false;
                    }
                }

                return;
            }

            TemplateData templateDataT = null;


            foreach (var templateData in TemplateModels)
            {
                // Several items can match one TicketType; all are highlighted, and templateDataT
                // ends as the last match.
                if (templateData.Key.ToPrintKeyType() == textArea.TicketType)
                {
                    templateData.IsChecked = true;
                    templateDataT = templateData;
                }
                else
                {
                    templateData.IsChecked = false;
                }
            }

            // If nothing matched, templateDataT is null and IndexOf returns -1.
            var index = TemplateModels.IndexOf(templateDataT);


            //在这先声明一个方式用来去寻找可视化树中的 ListViewItem 对象
            if (svSetting.FindChild<ItemsControl>() is ItemsControl itemsControl)
            {
                //这个方法是通过 Listview 的 ItemContainerGenerator.ContainerFromIndex 方法来获取指定索引的 ListViewItem 对象
                if (itemsControl.ItemContainerGenerator.ContainerFromIndex(index) is FrameworkElement
                    childContainer)
                {
                    //注册一个这个视图到界面可视，这个操作不可忽略，否者该元素并没有呈现出来，在 item 的呈现过程中会有一个虚拟化的过程，不将这个元素注册到界面就不会计算这边的位置信息。
                    childContainer.BringIntoView();

                    //得到 ListViewItem 和 StackPanel 的相对位置这个方法的作用是计算 ListViewItem 在 StackPanel 里面的位置
                    var relativePosition =
                        childContainer.TransformToAncestor(itemsControl)
                            .Transform(new Point(0.0, 0.0));

                    //取出 Y 轴的位置
                    var y = relativePosition.Y;

                    //跳转
                    svSetting.ScrollToVerticalOffset(y);
                }
            }
        }

        //滚动事件会触发整个模板的变化
        ChangedView();
    }

    /// <summary>
    /// The view supplies its text-area list here; TemplateContorlInfo only stores it for
    /// CheckedMethod.
    /// </summary>
    public ICommand InfoCommand => infoCommand =
        new DelegateCommand<List<TemplateTextArea>>(TemplateContorlInfo);

    private DelegateCommand<List<TemplateTextArea>> infoCommand;

    private void TemplateContorlInfo(List<TemplateTextArea> info)
    {
        textAreas = info;
    }


    public ICommand ScrollChangedCommand => scrollChangedCommand =
        new DelegateCommand<ScrollViewer>(ScrollChanged);

    private DelegateCommand<ScrollViewer> scrollChangedCommand;

    /// <summary>
    /// Stores the preview scroll viewer; CheckedMethod skips scrolling while it is null.
    /// </summary>
    private void ScrollChanged(ScrollViewer scroll)
    {
        sv = scroll;
    }

    /// <summary>
    /// Writes TemplateModels into the working copy, then assigns a DeepClone so the setter sees a
    /// new instance and raises ReceiptTemplateInfos, ReCoverCommand and ClickCommand changes.
    /// </summary>
    private void ChangedView()
    {
        ReceiptTemplateInfos.TemplateContent.Data = TemplateModels;
        ReceiptTemplateInfos = ReceiptTemplateInfos.DeepClone();
    }

    /// <summary>
    /// Prepares the working copy from the original. For a new template the content is replaced by
    /// the default layout, marked not in use and not system, and named from the original.
    /// </summary>
    private void Init()
    {
        //打印样式ListVie渲染数据
        TemplateName = OriginPrintTemplateInfo.TemplateName;
        // Set on the original before cloning so the copy carries IsCreate false as well.
        OriginPrintTemplateInfo.IsCreate = false;
        ReceiptTemplateInfos = OriginPrintTemplateInfo.DeepClone();
        if (!IsEdit)
        {
            var templateContentModel =
                JsonConvert.DeserializeObject<PrintTemplateContent>(DefaultPrintTemplate.Content)!;

            ReceiptTemplateInfos.TemplateType = 1;
            ReceiptTemplateInfos.TemplateName = TemplateName;
            ReceiptTemplateInfos.TemplateContent = templateContentModel;
            ReceiptTemplateInfos.IsUsing = false;
            ReceiptTemplateInfos.IsSystem = false;
        }
        //模板配置的渲染数据
        TemplateModels = ReceiptTemplateInfos.TemplateContent.Data;
    }

    #endregion

    #region TemplateContorl中-模板样式Name

    /// <summary>
    /// Loads the current working name into the buffer before opening the editor, discarding any
    /// earlier unconfirmed text.
    /// </summary>
    private void UpdateNameMethod()
    {
        TemplateName = ReceiptTemplateInfos.TemplateName;
        IsShowTemplateName = true;
    }

    /// <summary>
    /// The editor closes before validation, so a name over 20 characters, for example 21, shows a
    /// toast and leaves the working name unchanged.
    /// </summary>
    private void ConfirmTemplateNameMethod()
    {
        IsShowTemplateName = false;
        if (TemplateName.Length > 20)
        {
            Toast.Show(LocalizationHelper.GetStringByValue("名称太长", "zh-CN"));
            return;
        }
        ReceiptTemplateInfos.TemplateName = TemplateName;
    }

    /// <summary>
    /// Closes the editor without copying the buffer into the working copy.
    /// </summary>
    private void CancerTemplateNameMethod()
    {
        IsShowTemplateName = false;
    }

    #endregion

    #region 左侧配置栏目

    /// <summary>
    /// Backing field for TemplateDatas.
    /// </summary>
    private List<TemplateDataResp> _TemplateData;

    /// <summary>
    /// Called when an item's checkbox changes. When checked, highlights on other keys are cleared
    /// and the preview redraws; when unchecked, no redraw happens here. Either way, once sv is set,
    /// textAreas must already be set, and the preview scrolls to the matching area's StartPoint.
    /// </summary>
    private void CheckedMethod(TemplateData template)
    {
        if (template.Checked)
        {
            foreach (var templateData in TemplateModels)
            {
                if (templateData.Key != template.Key)
                {
                    templateData.IsChecked = false;
                }
            }

            //这边滚动事件会触发ChangedView,ChangedView中会重新渲染一次
            ChangedView();
        }

        if (sv != null)
        {
            // Text areas are matched by TicketType against the item's key converted with
            // ToPrintKeyType; only the first match is used.
            var area = textAreas.FirstOrDefault(t =>
                t.TicketType == template.Key.ToPrintKeyType());
            if (area != null)
            {
                sv.ScrollToVerticalOffset(area.StartPoint);
            }
        }
    }

    /// <summary>
    /// Recreated on every read, like the other view-supplied commands.
    /// </summary>
    public ICommand ScrollSettingCommand => scrollSettingCommand =
        new DelegateCommand<ScrollViewer>(ScrollSetting);

    private DelegateCommand<ScrollViewer> scrollSettingCommand;

    /// <summary>
    /// Stores the settings scroll viewer that Click uses to bring the selected item into view.
    /// </summary>
    private void ScrollSetting(ScrollViewer scroll)
    {
        svSetting = scroll;
    }

    #endregion
}
