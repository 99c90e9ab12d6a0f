using Prism.Ioc;
using Printer.Core.Interface;
using Printer.Main.Service;
using Printer.Main.ViewModels;
using Printer.Main.ViewModels.Printer;
using Printer.Main.ViewModels.Template;
using Printer.Main.Views;
using Printer.Main.Views.Template;
using Printer.Service;
using DBHelper = Printer.Main.Data.DBHelper;

namespace Printer.Main;

public partial class PrinterMainModule
{
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterSingleton<DBHelper>();
        containerRegistry.RegisterSingleton<PrinterService>();
        containerRegistry.RegisterSingleton<CloudPrinterService>();
        containerRegistry.RegisterSingleton<TemplateService>();
        containerRegistry.RegisterSingleton<PrintDicService>();
        containerRegistry.RegisterSingleton<PrinterVisualService>();
        containerRegistry.RegisterSingleton<IPrinterModulsService, PrinterModulsService>();
        containerRegistry.RegisterSingleton<IPrinterSqlMigrationService, PrinterSqlMigrationService>();

        containerRegistry.RegisterForNavigation<PrinterMainView>();
        containerRegistry.RegisterForNavigation<PrinterView, PrinterViewModel>();
        containerRegistry.RegisterForNavigation<AddPrinterView, AddPrinterViewModel>();
        containerRegistry.RegisterForNavigation<AddNetWorkPrinterView, AddNetWorkPrinterViewModel>();
        containerRegistry.RegisterForNavigation<AddUSBPrinterView, AddUSBPrinterViewModel>();
        containerRegistry.RegisterForNavigation<AddCloudPrinterView, AddCloudPrinterViewModel>();
        containerRegistry.RegisterForNavigation<AddBluetoothPrinterView, AddBluetoothPrinterViewModel>();
        containerRegistry.RegisterForNavigation<EditPrinterView, EditPrinterViewModel>();
        containerRegistry.RegisterForNavigation<CheckPrinterView, CheckPrinterViewModel>();
        containerRegistry.RegisterForNavigation<FixPrinterView, FixPrinterViewModel>();
        containerRegistry.RegisterForNavigation<InstallDriverView, InstallDriverViewModel>();
        containerRegistry.RegisterForNavigation<TemplateView, TemplateViewModel>();
        containerRegistry.RegisterForNavigation<EditTemplateView, EditTemplateViewModel>();
        containerRegistry.RegisterForNavigation<TemplatePreviewView, TemplatePreviewViewModel>();
        containerRegistry.RegisterForNavigation<LabelTemplateView, LabelTemplateViewModel>();
        containerRegistry.RegisterForNavigation<EditLabelTemplateView, EditLabelTemplateViewModel>();
        containerRegistry.RegisterForNavigation<LabelTemplatePreviewView, LabelTemplatePreviewViewModel>();
        containerRegistry.RegisterForNavigation<CustomLabelTextView, CustomLabelTextViewModel>();
        containerRegistry.RegisterForNavigation<ProductLabelTemplateView, LabelTemplateViewModel>();
    }
}
