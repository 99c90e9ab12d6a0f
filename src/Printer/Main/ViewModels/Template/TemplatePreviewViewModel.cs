/*
 * Holds what a template preview screen binds to: one PrintTemplateInfo and the template data list,
 * both read from navigation parameters each time the view is navigated to. The keys
 * "ReceiptTemplateInfo" and "TemplateData" must match those the sending view model adds. Both
 * setters skip the change notification when the new value equals the stored one.
 */
using Printer.Template.Models;
using Printer.Main.Models.Http.Template.Response;
using Prism.Mvvm;
using Prism.Regions;
using System.Collections.Generic;

namespace Printer.Main.ViewModels.Template
{
    /// <summary>
    /// 模板预览VM
    /// </summary>
    public class TemplatePreviewViewModel : BindableBase, INavigationAware
    {
        #region 引用

        private List<TemplateDataResp>? _templateDatas;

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

        #endregion

        #region 变量

        //小票缓存
        private PrintTemplateInfo _receiptTemplateInfos = new PrintTemplateInfo();
        
        //模板初始内容
        public PrintTemplateInfo OriginReceiptTemplateInfos
        {
            get => _receiptTemplateInfos;
            set
            {
                if (Equals(_receiptTemplateInfos, value))
                {
                    return;
                }

                SetProperty(ref _receiptTemplateInfos, value);
            }
        }

        #endregion

        /// <summary>
        /// Returning false makes Prism create a new view and view model for each navigation here
        /// instead of reusing this one, so each preview starts with fresh state.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Assigns through the properties rather than the fields so the bound view is notified of
        /// both values.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            OriginReceiptTemplateInfos =
                navigationContext.Parameters.GetValue<PrintTemplateInfo>("ReceiptTemplateInfo");
            TemplateDatas = navigationContext.Parameters.GetValue<List<TemplateDataResp>>("TemplateData");
        }
    }
}
