/*
 * On module initialization, it resolves each service from the container and prepares the printer
 * database before initializing printing.
 */
using Prism.Ioc;
using Prism.Modularity;
using Printer.Core.Interface;

namespace Printer.Main;

[Module(ModuleName = "PrinterMainModule")]
public partial class PrinterMainModule : IModule
{
    public void OnInitialized(IContainerProvider containerProvider)
    {
        containerProvider.Resolve<IPrinterSqlMigrationService>().PrepareDb();
        containerProvider.Resolve<IPrinterModulsService>().InitPrint();
    }
}
