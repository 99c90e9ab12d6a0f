/*
 * Collects the fields of a new supplier in a Prism dialog, checks them and creates the supplier
 * through IProductStockList.CreateSupplier. The property setters filter the phone input and keep
 * the character counters up to date. The area is picked in a separate "AreaView" dialog, whose
 * callback stores the region codes in CityAreaModel and a display string in Area. Confirm runs
 * Verify, then calls the create method while a loading overlay is shown, and closes the dialog
 * with OK and a "result" parameter only when the server reports success. Cancel closes the dialog
 * at once.
 */
using Cashier.Common.Base;
using Cashier.Common.PagingBase;
using Cashier.Common.Toast;
using Product.Core.Interfaces.Stock;
using Product.Model;
using Product.Model.Stock;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Stock.Views.Common;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Product.Stock.ViewModels.Common
{
    /// <summary>
    /// Dialog that creates a supplier from a name, a contact person, a mobile number, an optional
    /// area and an optional address.
    /// </summary>
    public class AddSupplierViewModel : PaginationBase, IDialogAware
    {
        /// <summary>
        /// Kept only so that TRegionManager can expose it; no method here navigates with it.
        /// </summary>
        IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IProductStockList _productStockList;
        public AddSupplierViewModel(IRegionManager regionManager,
            IProductStockList productStockList,
            IDialogService dialogService)
        {
            // Sets the page size on the PaginationBase parent; no method in this class loads any
            // pages.
            base.PageSize = 60;
            _regionManager = regionManager;
            // Runs before the services are assigned, which is harmless because building the
            // commands only stores the method delegates.
            InitCommand();
            _productStockList = productStockList;
            _dialogService = dialogService;
        }
        private void InitCommand()
        {
            CancelCommand = new DelegateCommand(CancelMethod);
            ConfirmCommand = new DelegateCommandAsync(ConfirmMethod);
            AreaClickCmd = new DelegateCommand(AreaClickMethod);
        }

        private DelegateCommand cancelCommand;

        /// <summary>
        /// Every command and text property below follows one pattern: an equal value returns early,
        /// so PropertyChanged is raised only on a real change.
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (Equals(cancelCommand, value))
                {
                    return;
                }

                cancelCommand = value;
                OnPropertyChanged();
            }
        }
        private DelegateCommandAsync confirmCommand;

        public DelegateCommandAsync ConfirmCommand
        {
            get => confirmCommand;
            set
            {
                if (Equals(confirmCommand, value))
                {
                    return;
                }

                confirmCommand = value;
                OnPropertyChanged();
            }
        }
        private DelegateCommand areaClickCmd;

        /// <summary>
        /// 选择地区命令
        /// </summary>
        public DelegateCommand AreaClickCmd
        {
            get => areaClickCmd;
            set
            {
                if (Equals(areaClickCmd, value))
                {
                    return;
                }

                areaClickCmd = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The dialog host reads this property through IDialogAware for the window caption; this
        /// class never sets it.
        /// </summary>
        private string title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                OnPropertyChanged();
            }
        }
        private CityAreaModel cityAreaModel;

        /// <summary>
        /// Holds the region codes picked in the area dialog. It stays null until an area is
        /// confirmed.
        /// </summary>
        private CityAreaModel CityAreaModel
        {
            get => cityAreaModel;
            set
            {
                if (Equals(cityAreaModel, value))
                {
                    return;
                }

                cityAreaModel = value;
                OnPropertyChanged();
            }
        }

        private string name;
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                OnPropertyChanged();
                if (!string.IsNullOrEmpty(value))
                {
                    // The counter updates only for non-empty values. Clearing the name leaves the
                    // last count shown.
                    NameLenght = name.Length.ToString() + "/20";
                }
            }
        }
        /// <summary>
        /// Starts at "0/20" so the counter shows a value before any typing. Typing "Acme" turns it
        /// into "4/20", but no length limit is enforced here.
        /// </summary>
        private string nameLenght = "0/20";
        /// <summary>
        /// 供应商名称长度
        /// </summary>
        public string NameLenght
        {
            get => nameLenght;
            set
            {
                if (string.Equals(nameLenght, value, StringComparison.Ordinal))
                {
                    return;
                }

                nameLenght = value;
                OnPropertyChanged();
            }
        }
        private string supplierUserName;

        public string SupplierUserName
        {
            get => supplierUserName;
            set
            {
                if (string.Equals(supplierUserName, value, StringComparison.Ordinal))
                {
                    return;
                }

                supplierUserName = value;
                OnPropertyChanged();
            }
        }
        private string phone;
        /// <summary>
        /// 联系方式
        /// </summary>
        public string Phone
        {
            get => phone;
            set
            {
                if (string.Equals(phone, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Only empty or all-digit input is stored. Any other input is dropped and keeps
                // the previous value.
                if (string.IsNullOrEmpty(value))
                {
                    phone = value;
                    OnPropertyChanged();
                }
                // For example, "138" is stored and notified, while "13a" fails the digit pattern,
                // so phone keeps its old value and no change is raised.
                if (IsNumeric(value))
                {
                    phone = value;
                    OnPropertyChanged();
                }
            }
        }
        private string area;
        /// <summary>
        /// 地区
        /// </summary>
        public string Area
        {
            get => area;
            set
            {
                if (string.Equals(area, value, StringComparison.Ordinal))
                {
                    return;
                }

                area = value;
                OnPropertyChanged();
            }
        }
        private string detailArea;
        /// <summary>
        /// 详细地区
        /// </summary>
        public string DetailArea
        {
            get => detailArea;
            set
            {
                if (string.Equals(detailArea, value, StringComparison.Ordinal))
                {
                    return;
                }

                detailArea = value;
                OnPropertyChanged();
                if (!string.IsNullOrEmpty(value))
                {
                    // Same rule as the name counter: clearing the address leaves the last count
                    // shown.
                    DetailAreaLenght = detailArea.Length.ToString() + "/50";
                }
            }
        }

        /// <summary>
        /// Starts at "0/50". A 12-character address turns it into "12/50".
        /// </summary>
        private string detailAreaLenght = "0/50";

        public string DetailAreaLenght
        {
            get => detailAreaLenght;
            set
            {
                if (string.Equals(detailAreaLenght, value, StringComparison.Ordinal))
                {
                    return;
                }

                detailAreaLenght = value;
                OnPropertyChanged();
            }
        }

        public IRegionManager TRegionManager
        {
            get { return _regionManager; }
        }

        /// <summary>
        /// The Prism dialog host listens to this event; raising it with a DialogResult closes the
        /// dialog and passes the result to the caller.
        /// </summary>
        public event Action<IDialogResult> RequestClose;

        #region IDialogAware interface

        /// <summary>
        /// 确定关闭
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// dialog关闭
        /// </summary>
        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// dialog打开
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
        }
        #endregion
        #region 方法

        private void CancelMethod()
        {
            // Closes the dialog with Cancel and no parameters, so the caller gets no "result"
            // value.
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        private async Task ConfirmMethod()
        {
            // The parameters are built before validation, but they only reach the caller on the
            // successful path at the end.
            IDialogParameters param = new DialogParameters();
            // Verify stops at the first failing field and shows its toast.
            if (!Verify())
            {
                return;
            }
            // Verify runs a second time here. Since the first call passed, "result" is always true
            // and no toast appears.
            param.Add("result", Verify());

            // The loading overlay goes up only after validation passes. The finally block takes it
            // down on all three exits: success, failure response and exception.
            LoadingWindowHelper.ShowLoading("");
            try
            {
                // If no area was picked, CityAreaModel is null and all three region codes are sent
                // as null.
                var response = await _productStockList.CreateSupplier(
                    new SupplierDetailInfo()
                    {
                        contacts = SupplierUserName,
                        address = DetailArea,
                        supplierName = Name,
                        phone = Phone,
                        provinceCode = CityAreaModel?.provinceCode,
                        cityCode = CityAreaModel?.cityCode,
                        countyCode = CityAreaModel?.countyCode,
                    });
                // A null response, or a failed one with no message, shows the generic "操作失败" text.
                // The dialog stays open, so the user can correct the input and confirm again.
                if (response == null || !response.Success)
                {
                    Toast.ShowTwo(string.IsNullOrEmpty(response?.Message) ? "操作失败" : response.Message, System.Windows.MessageBoxImage.None);
                    return;
                }
            }
            catch (Exception ex)
            {
                // An exception from the create call shows its message, and the dialog also stays
                // open.
                Toast.ShowTwo(ex.Message, System.Windows.MessageBoxImage.None);
                return;
            }
            finally
            {
                // Runs before the close call below, so the overlay is gone by the time the dialog
                // closes.
                LoadingWindowHelper.CloseLoading();
            }
            // The dialog closes with OK once the server accepts the create.
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, param));
        }

        private void AreaClickMethod()
        {
            // Opens the dialog registered as "AreaView" with no parameters; the choice comes back
            // asynchronously through OnCallback.
            _dialogService.ShowDialog("AreaView", null, OnCallback);
        }

        private void OnCallback(IDialogResult result)
        {
            // Cancelling the area dialog keeps the previously chosen area.
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            // The area dialog returns its selection under the "result" key. Area is filled from
            // the province, city and county names, e.g. "A/B/C".
            CityAreaModel = result.Parameters.GetValue<CityAreaModel>("result");
            // Displayed as "province/city/county".
            Area = CityAreaModel.provinceName + "/" + CityAreaModel.cityName + "/" + CityAreaModel.countyName;
        }

        /// <summary>
        /// Name, contact and phone are required, checked in that order. Area and address are
        /// optional.
        /// </summary>
        private bool Verify()
        {
            if (string.IsNullOrEmpty(Name))
            {
                Toast.ShowTwo("请输入供应商名称", System.Windows.MessageBoxImage.None);
                return false;
            }
            if (string.IsNullOrEmpty(SupplierUserName))
            {
                Toast.ShowTwo("请输入联系人", System.Windows.MessageBoxImage.None);
                return false;
            }
            // An empty phone and a malformed phone get different messages. For example, "1234"
            // gets past the digit-only filter in the Phone setter but fails IsMobile here.
            if (string.IsNullOrEmpty(Phone))
            {
                Toast.ShowTwo("请输入联系方式", System.Windows.MessageBoxImage.None);
                return false;
            }
            else if (!IsMobile(Phone))
            {
                Toast.ShowTwo("请输入正确的手机号", System.Windows.MessageBoxImage.None);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证电话是否正确
        /// </summary>
        public static bool IsMobile(string source)
        {
            // Blank input is rejected before the pattern runs.
            if (string.IsNullOrWhiteSpace(source)) return false;
            // Accepts exactly 11 digits starting with 1 and then 3 to 9. For example,
            // "13912345678" passes, while "12345678901" fails on its second digit.
            return Regex.IsMatch(source, @"^[1]([3-9])[0-9]{9}$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 验证字符串是否全为数字
        /// </summary>
        public bool IsNumeric(string str)
        {
            // An empty string fails because the pattern needs at least one digit.
            return Regex.IsMatch(str, @"^\d+$");
        }

        #endregion
    }
}
