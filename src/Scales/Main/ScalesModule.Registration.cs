/*
 * Registers the scale module's services as container singletons, its pages for navigation and its
 * two dialogs.
 */
using MiveDor.Cashier.Client.ViewModels;
using Prism.Ioc;
using Scales.Main.Data;
using Scales.Main.Services;
using Scales.Main.View;
using Scales.Main.View.BarCodeScale;
using Scales.Main.ViewModel;
using Scales.Main.ViewModel.BarCodeScale;
using Scales.Share.Interface;
using DBHelper = Scales.Main.Data.DBHelper;

namespace Scales.Main
{
    public partial class ScalesModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<DBHelper>();
            containerRegistry.RegisterSingleton<DataManager>();
            containerRegistry.RegisterSingleton<BarcodeScaleService>();
            // Resolving the interface through the concrete registration makes both return one
            // shared instance, which ScaleConfigService then receives. A separate type mapping
            // would create a second object.
            containerRegistry.RegisterSingleton<IBarcodeScaleService>(c => c.Resolve<BarcodeScaleService>());
            containerRegistry.RegisterSingleton<IScaleConfigService, ScaleConfigService>();
            containerRegistry.RegisterSingleton<IScaleCommunication, ScaleCommunication>();
            containerRegistry.RegisterSingleton<ScaleOperate>();
            // Same pattern: IScaleOperate and ScaleOperate resolve to one instance.
            containerRegistry.RegisterSingleton<IScaleOperate>(c => c.Resolve<ScaleOperate>());

            // Each view is registered under its type name and paired with its view model for
            // navigation.
            containerRegistry.RegisterForNavigation<AddElectronicScaleView, AddElectronicScaleViewModel>();
            containerRegistry.RegisterForNavigation<BarcodeMainView, BarcodeMainViewModel>();
            containerRegistry.RegisterForNavigation<BarCodeSelectView, BarCodeSelectViewModel>();
            containerRegistry.RegisterForNavigation<BarCodeScaleRuleView, BarCodeScaleRuleViewModel>();
            containerRegistry.RegisterForNavigation<ScaleProcessView, ScaleProcessViewModel>();
            containerRegistry.RegisterForNavigation<SendProductView, SendProductViewModel>();

            // These dialogs are opened through Prism's dialog service by the view's type name.
            containerRegistry.RegisterDialog<AddBarcodeScaleView, AddBarcodeScaleViewModel>();
            containerRegistry.RegisterDialog<BarCodeEditView, BarCodeEditViewModel>();
        }
    }
}
