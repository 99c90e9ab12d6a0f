/*
 * Shows a USB printer driver help page with a fixed list of driver download entries, a command
 * that opens the Windows Devices and Printers panel, and a close command. Choosing an entry opens
 * its Address through the shell. Close goes back in the navigation journal saved by OnNavigatedTo,
 * or navigates "PrinterMainRegion" to "PrinterView" when there is nothing to go back to.
 */
using Printer.Main.Service;
using Prism.Commands;
using Prism.Regions;
using Shared.Language.Strings;
using System.Diagnostics;
using System.Net.NetworkInformation;
using Infrastructure.Interfaces;
using System;

namespace Printer.Main.ViewModels.Printer;
public class InstallDriverViewModel : BaseViewModel, INavigationAware
{
    private readonly IRegionManager _regionManager;

    public InstallDriverViewModel(IRegionManager regionManager, IToast toast) : base(toast)
    {
        _regionManager = regionManager;
        SelectedCommand = new DelegateCommand<InstallDriverModel>(ExecuteSelected);
        OpenDeviceAndPrinterCommand = new DelegateCommand(OpenDeviceAndPrinter);
        CloseCommand = new DelegateCommand(() =>
        {
            // ts stays null until OnNavigatedTo runs, and the pattern check covers both that case
            // and an empty back stack.
            if (ts is { CanGoBack: true })
            {
                ts.GoBack();
            }
            else
            {
                _regionManager.RequestNavigate("PrinterMainRegion", "PrinterView");
            }
        });
        InitDrivers();
    }

    /// <summary>
    /// control.exe with /name opens the named Control Panel page; it is started on a pool thread so
    /// the UI does not wait for the process to start.
    /// </summary>
    private void OpenDeviceAndPrinter()
    {
        Task.Run(() =>
        {
            Process.Start("control", "/name Microsoft.DevicesAndPrinters");
        });

    }

    public string Title => Strings.USB打印机 + " / " + Strings.Fix_Install_Guide;
    private List<InstallDriverModel> _drivers;
    public List<InstallDriverModel> Drivers
    {
        get { return _drivers; }
        set
        {
            if (Equals(_drivers, value)) return;
            SetProperty(ref _drivers, value);
        }
    }
    public DelegateCommand CloseCommand { get; }
    public DelegateCommand OpenDeviceAndPrinterCommand { get; }

    /// <summary>
    /// 打开驱动链接
    /// </summary>
    public DelegateCommand<InstallDriverModel> SelectedCommand { get; }

    /// <summary>
    /// A null selection is ignored, and an entry with an empty address shows an information box
    /// instead of opening anything.
    /// </summary>
    private void ExecuteSelected(InstallDriverModel driver)
    {
        if (driver == null) return;

        if (!string.IsNullOrEmpty(driver.Address))
        {
            try
            {
                // 在浏览器中打开驱动下载链接
                Task.Run(() =>
                {
                    // UseShellExecute lets the shell open the address with the default handler
                    // instead of treating it as a program to run.
                    Process.Start(new ProcessStartInfo(driver.Address) { UseShellExecute = true });
                });

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show($"打开链接失败：{ex.Message}", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        else
        {
            System.Windows.MessageBox.Show("暂无该打印机的驱动下载地址", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }
    }

    #region  页面切换
    public bool IsNavigationTarget(NavigationContext navigationContext) => true;

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        //不实现
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        ts = navigationContext.NavigationService.Journal;
    }
    #endregion

    /// <summary>
    /// Fixed list assigned once from the constructor; SelectedCommand opens each Address exactly as
    /// given.
    /// </summary>
    private void InitDrivers()
    {
        Drivers = new List<InstallDriverModel>()
        {
            new InstallDriverModel(){Name = "芯烨",Address = "https://www.xprinter.net/companyfile/9/"},
            new InstallDriverModel(){Name = "佳博",Address = "https://www.gprinter.net/qudong/"},
            new InstallDriverModel(){Name = "新北洋",Address = "http://snbc.cn/qdcx"},
            new InstallDriverModel(){Name = "爱普生",Address = "https://www.epson.com.cn/services/guidedrive.html"},
            new InstallDriverModel(){Name = "思普瑞特",Address = "https://www.sprinter.com.cn/list-15-1.html"},
            new InstallDriverModel(){Name = "莹浦通",Address = "http://www.winpos.com.cn/download.html"},
            new InstallDriverModel(){Name = "容大",Address = "https://www.rongtatech.cn/category/downloads/1"},
            new InstallDriverModel(){Name = "兄弟",Address = "https://www.95105369.com/Web/Download.aspx"},
            new InstallDriverModel(){Name = "龙华",Address = "https://www.longfly.com.cn"},
            new InstallDriverModel(){Name = "七华",Address = "https://www.baidu.com"},
            new InstallDriverModel(){Name = "汉印",Address = "https://www.hprt.com.cn/XiaZai/"},
            new InstallDriverModel(){Name = "大趋智能",Address = "https://www.trendit.cn/index.php"},

        };
    }
}
/// <summary>
/// One driver entry: a display name and the address opened for it.
/// </summary>
public class InstallDriverModel
{
    public string Name { get; set; }
    public string Address { get; set; }
}
