/*
 * Drives the template list screen. On load it awaits three synchronisation calls on
 * TemplateService, then reads templates of one type from the local database. It keeps DefaultType
 * 1 templates aside and exposes the rest, led by a create placeholder, as ReceiptTemplateInfos.
 * Commands from the view switch the type, open the editor or preview in other regions with
 * navigation parameters, or mark a template as in use and reload the list. A horizontal
 * ScrollViewer passed as a command parameter drives the move-button flags, and the journal
 * captured in OnNavigatedTo is what Back later clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Printer.Main.Service;
using Printer.Model.Other;
using Printer.Template.Models;
using System.Windows.Controls;
using Printer.Main.Models.DB;
using Printer.Main.Models.Http.Template.Response;
using Printer.Main.Template.Models;
using Printer.Main.Utils;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;

namespace Printer.Main.ViewModels.Template
{
    /// <summary>
    /// 模板列表VM
    /// </summary>
    public class TemplateViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 当前导航的历史记录
        /// </summary>
        private IRegionNavigationJournal NavigationJournal;

        #region 引用

        private readonly IRegionManager _regionManager;
        private readonly TemplateService _templateService;

        //返回
        public ICommand BackCommand => backCommand = new DelegateCommand(Back);

        //切换菜单命令
        public ICommand? ChangeViewCommand
        {
            get => changeViewCommand;
            set
            {
                if (Equals(changeViewCommand, value))
                {
                    return;
                }

                changeViewCommand = value;
                RaisePropertyChanged(nameof(ChangeViewCommand));
            }
        }

        //编辑模板
        public ICommand? EditTemplateCommand
        {
            get => editTemplateCommand;
            set
            {
                if (Equals(editTemplateCommand, value))
                {
                    return;
                }

                editTemplateCommand = value;
                RaisePropertyChanged(nameof(EditTemplateCommand));
            }
        }

        //新增模板
        public ICommand? AddTemplateCommand
        {
            get => addTemplateCommand;
            set
            {
                if (Equals(addTemplateCommand, value))
                {
                    return;
                }

                addTemplateCommand = value;
                RaisePropertyChanged(nameof(AddTemplateCommand));
            }
        }

        //使用模板
        public ICommand? UsingTemplateCommand
        {
            get => usingTemplateCommand;
            set
            {
                if (Equals(usingTemplateCommand, value))
                {
                    return;
                }

                usingTemplateCommand = value;
                RaisePropertyChanged(nameof(UsingTemplateCommand));
            }
        }

        //预览模板
        public ICommand? PreviewCmd
        {
            get => previewCmd;
            set
            {
                if (Equals(previewCmd, value))
                {
                    return;
                }

                previewCmd = value;
                RaisePropertyChanged(nameof(PreviewCmd));
            }
        }


        #endregion

        /// <summary>
        /// Set in two ways: from the item count when ReceiptTemplateInfos changes, and from the
        /// ScrollViewer's extent versus viewport in RefreshMoveBtnState. Whichever ran last decides
        /// the value.
        /// </summary>
        public bool ShowMoveBtn
        {
            get => _showMoveBtn;
            set
            {
                if (_showMoveBtn == value)
                {
                    return;
                }

                _showMoveBtn = value;
                RaisePropertyChanged(nameof(ShowMoveBtn));
            }
        }

        public List<TemplateDataResp>? TemplateDatas
        {
            get => _templateDatas;
            set
            {
                if (Equals(_templateDatas, value))
                {
                    return;
                }

                _templateDatas = value;
                RaisePropertyChanged(nameof(TemplateDatas));
            }
        }

        /// <summary>
        /// The create placeholder counts toward the total, so Count 4 (the placeholder plus three
        /// templates) is the smallest list that shows the move buttons.
        /// </summary>
        public List<PrintTemplateInfo>? ReceiptTemplateInfos
        {
            get => _receiptTemplateInfos;
            set
            {
                if (Equals(_receiptTemplateInfos, value))
                {
                    return;
                }

                // SetProperty returns true only when the value actually changed and has raised the
                // notification; the move-button flag is recomputed only then.
                if (SetProperty(ref _receiptTemplateInfos, value))
                {
                    if (value != null && value.Count > 3)
                    {
                        ShowMoveBtn = true;
                    }
                    else
                    {
                        ShowMoveBtn = false;
                    }
                }
            }
        }

        #region 变量

        private bool _showMoveBtn;

        private bool _isGoBack;

        //默认模板
        List<PrintTemplate> DefaultPrintTemplate = new List<PrintTemplate>();

        private bool _canMoveDown;

        private bool _canMoveUp;

        //缓存小票
        private List<PrintTemplateInfo>? _receiptTemplateInfos = new List<PrintTemplateInfo>();

        private List<TemplateDataResp>? _templateDatas;
        private List<TemplateDataResp>? templateDataResps = new List<TemplateDataResp>();
        private DelegateCommand backCommand;
        private ICommand? changeViewCommand;
        private ICommand? editTemplateCommand;
        private ICommand? addTemplateCommand;
        private ICommand? usingTemplateCommand;
        private ICommand? previewCmd;
        #endregion

        /// <summary>
        /// Commands are built once here, each typed to the parameter the view passes: a MenuBar for
        /// switching type, a PrintTemplateInfo for the others.
        /// </summary>
        public TemplateViewModel(IRegionManager regionManager, TemplateService templateService, IToast toast) :
            base(toast)
        {
            _regionManager = regionManager;
            _templateService = templateService;
            Title = Strings.ReceiptTemplateSettings;

            ChangeViewCommand = new DelegateCommand<MenuBar>(ChangeViewMethod);
            EditTemplateCommand = new DelegateCommand<PrintTemplateInfo>(EditTemplateMethod);
            UsingTemplateCommand = new DelegateCommand<PrintTemplateInfo>(UsingTemplateMethod);
            AddTemplateCommand = new DelegateCommand<PrintTemplateInfo>(AddTemplateMethod);
            PreviewCmd = new DelegateCommand<PrintTemplateInfo>(PreviewMethod);
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance when navigating here again, so its fields,
        /// including the loaded list, persist between visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Hides the move buttons until a list load or scroll refresh sets them again, and
            // keeps the journal so Back can clear it.
            ShowMoveBtn = false;
            NavigationJournal = navigationContext.NavigationService.Journal;
            // Reads IsGoBack from the journal's current entry parameters rather than from
            // navigationContext.Parameters.
            _isGoBack = navigationContext.NavigationService.Journal.CurrentEntry.Parameters.GetValue<bool>("IsGoBack");
        }

        public override async Task LoadCmdMthod()
        {
            // Awaiting here ensures the local query starts only after all synchronisation calls
            // complete; type 1 is the type shown first.
            await PrintTemplatesSynchronization();
            QueryReceiptTemplateList(1);
        }

        /// <summary>
        /// 查询模板
        /// </summary>
        private void QueryReceiptTemplateList(int type = 1)
        {
            // The IsCreate placeholder is the tile that starts a new template; it carries the type
            // so AddTemplateMethod can name it for that type.
            var adTemplateList = new List<PrintTemplateInfo>
            {
                new PrintTemplateInfo { IsCreate = true, TemplateType = type }
            };

            // Rebuilt on every query so it holds only DefaultType 1 templates of the current type;
            // these go to the editor but are never listed.
            DefaultPrintTemplate = new List<PrintTemplate>();

            List<PrintTemplate> shelfLabelTemplateList =
                _templateService.QueryPrintTemplateByDB(type);
            // A null result leaves just the placeholder in the list.
            if (shelfLabelTemplateList != null)
            {
                foreach (PrintTemplate template in shelfLabelTemplateList)
                {
                    // DefaultType 1 goes to the defaults, DefaultType 2 becomes a listed system
                    // template, any other value a listed user template; TemplatePrintStatus 1
                    // marks the one in use.
                    if (template.DefaultType == 1)
                    {
                        DefaultPrintTemplate.Add(template);
                    }
                    else
                    {
                        var receiptTemplateInfo = new PrintTemplateInfo
                        {
                            Id = template.Id,
                            TemplateName = template.TemplateName,
                            TemplateType = template.TemplateType,
                            TemplateSize = template.PaperType,
                            IsUsing = template.TemplatePrintStatus == 1,
                            IsCreate = false,
                            IsSystem = template.DefaultType == 2,
                            TemplateContent =
                                JsonConvert.DeserializeObject<PrintTemplateContent>(template.Content)
                        };

                        adTemplateList.Add(receiptTemplateInfo);
                    }
                }
            }

            // Because false sorts before true, negating each flag puts the placeholder first, then
            // in-use templates, then system ones. For example, an in-use user template comes
            // before an unused system one; ties keep database order since LINQ ordering is stable.
            ReceiptTemplateInfos = adTemplateList
                .OrderBy(a => !a.IsCreate)
                .ThenBy(a => !a.IsUsing)
                .ThenBy(a => !a.IsSystem).ToList();

            // Template data is always read with 1, whatever type was just queried.
            TemplateDatas = _templateService.QueryPrintTTemplateDataByDB(1);
        }

        #region 相应方法

        /// <summary>
        /// 返回
        /// </summary>
        private void Back()
        {
            // Clears the journal captured in OnNavigatedTo before closing the second region, so no
            // back entries remain.
            NavigationJournal.Clear();
            _regionManager.CloseRegion("MainSecondRegion");
        }

        /// <summary>
        /// 切换菜单查询模板
        /// </summary>
        /// <param name="menuBar"></param>
        private void ChangeViewMethod(MenuBar menuBar)
        {
            if (menuBar == null)
            {
                return;
            }

            // The menu entry's Index is used directly as the template type, the same number
            // CreateTemplateName switches on (1 to 4).
            QueryReceiptTemplateList(menuBar.Index);
        }

        /// <summary>
        /// 编辑模板按钮
        /// </summary>
        /// <param name="receipt"></param>
        private void EditTemplateMethod(PrintTemplateInfo receipt)
        {
            // Passes DeepClone's result rather than the list item, the first DefaultType 1
            // template (null when there is none) and the current template data, under the same
            // keys AddTemplateMethod uses.
            var param = new NavigationParameters();
            param.Add("PrintTemplateInfo", receipt.DeepClone());
            param.Add("DefaultPrintTemplate", DefaultPrintTemplate.FirstOrDefault());
            param.Add("TemplateData", TemplateDatas);
            _regionManager.OpenRegin("MainSecondRegion", "EditTemplateView", param);
        }

        /// <summary>
        /// 使用模板
        /// </summary>
        /// <param name="template"></param>
        private void UsingTemplateMethod(PrintTemplateInfo template)
        {
            // The template is switched only when OfflineFuncCheck returns true; the returned task
            // is not awaited, so the command returns before the change and reload finish.
            if (CheckUtil.OfflineFuncCheck())
            {
                UsingTemplateAnsyMethod(template);
            }
        }

        /// <summary>
        /// 使用模板方法
        /// </summary>
        /// <param name="receipt"></param>
        /// <returns></returns>
        private async Task UsingTemplateAnsyMethod(PrintTemplateInfo receipt)
        {
            await _templateService.ChangeReceiptEffect(receipt.TemplateType,
                receipt.Id.ToLong());
            // Reloading that type refreshes the IsUsing flags and the sort order after the service
            // call.
            QueryReceiptTemplateList(receipt.TemplateType);
        }

        /// <summary>
        /// 新增模板
        /// </summary>
        /// <param name="template"></param>
        private void AddTemplateMethod(PrintTemplateInfo template)
        {
            // Only the create placeholder starts a new template; any other item is ignored.
            if (!template.IsCreate)
            {
                return;
            }

            // The name is written onto the placeholder object itself before cloning, so the list
            // item keeps it too.
            template.TemplateName = CreateTemplateName(template.TemplateType);

            var param = new NavigationParameters();
            param.Add("PrintTemplateInfo", template.DeepClone());
            param.Add("DefaultPrintTemplate", DefaultPrintTemplate.FirstOrDefault());
            param.Add("TemplateData", TemplateDatas);
            _regionManager.OpenRegin("MainSecondRegion", "EditTemplateView", param);
        }

        /// <summary>
        /// 创建模板名称
        /// </summary>
        private string CreateTemplateName(int type)
        {
            // Starts from the type 1 heading, so a type outside 1 to 4 falls back to it.
            var empHead = LocalizationHelper.GetStringByValue("收银小票模板", "zh-CN");
            switch (type)
            {
                case 1:
                    empHead = LocalizationHelper.GetStringByValue("收银小票模板", "zh-CN");
                    break;
                case 2:
                    empHead = LocalizationHelper.GetStringByValue("货架标签模板", "zh-CN");
                    break;
                case 3:
                    empHead = LocalizationHelper.GetStringByValue("商品标签模板", "zh-CN");
                    break;
                case 4:
                    empHead = LocalizationHelper.GetStringByValue("预包装标签模板", "zh-CN");
                    break;
            }

            // Starts at suffix 01 and advances i while the name already exists in
            // ReceiptTemplateInfos; below 10 the number is zero-padded, from 10 it is not. With 01
            // and 02 taken the loop returns the heading plus 03; with 01 to 09 taken it reaches
            // the heading plus 10.
            var empName = empHead + "01";

            var i = 1;
            while (ReceiptTemplateInfos.FirstOrDefault(t => t.TemplateName == empName) != null)
            {
                if (i < 10)
                {
                    empName = empHead + "0" + i;
                }
                else
                {
                    empName = empHead + i;
                }

                i += 1;
            }

            return empName;
        }

        /// <summary>
        /// 预览按钮
        /// </summary>
        /// <param name="receipt"></param>
        private void PreviewMethod(PrintTemplateInfo receipt)
        {
            // The placeholder has no content to show, so preview is skipped for it.
            if (receipt.IsCreate)
            {
                return;
            }

            var param = new NavigationParameters();
            // The list item itself is passed, not a clone, and the preview opens in MaskHost
            // rather than in the second region.
            param.Add("ReceiptTemplateInfo", receipt);
            param.Add("TemplateData", TemplateDatas);
            _regionManager.OpenRegin("MaskHost", "TemplatePreviewView", param);
        }

        #endregion

        #region 打印模板同步

        /// <summary>
        /// 打印模板同步
        /// </summary>
        /// <returns></returns>
        public async Task PrintTemplatesSynchronization()
        {
            // Run in sequence, each awaited before the next starts; the first call is for type 1
            // only.
            await _templateService.PrintTemplatesSynchronization(1);
            await _templateService.SystemPrintTemplatesSynchronization();
            await _templateService.GetTemplatePrintAttrList();
        }

        #endregion

        public bool CanMoveUp
        {
            get => _canMoveUp;
            set
            {
                if (_canMoveUp == value)
                {
                    return;
                }

                _canMoveUp = value;
                RaisePropertyChanged(nameof(CanMoveUp));
            }
        }

        public bool CanMoveDown
        {
            get => _canMoveDown;
            set
            {
                if (_canMoveDown == value)
                {
                    return;
                }

                _canMoveDown = value;
                RaisePropertyChanged(nameof(CanMoveDown));
            }
        }

        /// <summary>
        /// A new command object is built on every get; it re-derives the arrow and move-button
        /// flags whenever invoked with a ScrollViewer.
        /// </summary>
        public ICommand ScrollChangedCommand => new DelegateCommand<object>(obj =>
        {
            if (obj is ScrollViewer scrollViewer)
            {
                RefreshMoveBtnState(scrollViewer);
            }
        });

        public ICommand MoveUpCmd => new DelegateCommand<object>(obj =>
        {
            if (obj is ScrollViewer scrollViewer)
            {
                // Scrolls 100 units left, then refreshes the flags from the viewer's offsets.
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - 100);
                RefreshMoveBtnState(scrollViewer);
            }
        });

        public ICommand MoveDownCmd => new DelegateCommand<object>(obj =>
        {
            if (obj is ScrollViewer scrollViewer)
            {
                // Scrolls 100 units right, then refreshes the flags from the viewer's offsets.
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + 100);
                RefreshMoveBtnState(scrollViewer);
            }
        });

        /// <summary>
        /// Example: extent 800 and viewport 500 give ScrollableWidth 300. At offset 0 only
        /// CanMoveDown is true, at 300 only CanMoveUp is true, and ShowMoveBtn stays true because
        /// 800 exceeds 500.
        /// </summary>
        private void RefreshMoveBtnState(ScrollViewer sv)
        {
            CanMoveUp = sv.HorizontalOffset > 0;
            CanMoveDown = sv.HorizontalOffset < sv.ScrollableWidth;
            ShowMoveBtn = sv.ExtentWidth > sv.ViewportWidth;
        }
    }
}
