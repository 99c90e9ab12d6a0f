/*
 * Receives a print template and its data through Prism navigation parameters and exposes them as
 * bindable properties for a label preview. Returning false from IsNavigationTarget makes Prism
 * create a fresh instance on each navigation, and OnNavigatedTo then fills both properties.
 */
using System.Collections.Generic;
using Prism.Mvvm;
using Prism.Regions;
using Printer.Main.Models.Http.Template.Response;
using Printer.Template.Models;

namespace Printer.Main.ViewModels.Template
{
    public class LabelTemplatePreviewViewModel : BindableBase, INavigationAware
    {
        public List<TemplateDataResp> TemplateDatas
        {
            get => _templatedata ; 
            set
            {
                // List equality here is by reference, so assigning a new list raises a change
                // notification but adding items to the same list does not.
                if (Equals(_templatedata , value))
                {
                    return;
                }

                _templatedata= value;
                OnPropertyChanged(HeadConstant.TemplateDatas);
            }
        }

        private List<TemplateDataResp> _templatedata;

        private PrintTemplateInfo _receiptTemplateInfos = new PrintTemplateInfo();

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

        #region INavigationAware

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The key strings must match the ones the navigating caller put into the parameters.
            this.OriginReceiptTemplateInfos = navigationContext.Parameters.GetValue<PrintTemplateInfo>("PrintTemplateInfo");
            this.TemplateDatas = navigationContext.Parameters.GetValue<List<TemplateDataResp>>("TemplateData");
        }

        #endregion
    }
}
