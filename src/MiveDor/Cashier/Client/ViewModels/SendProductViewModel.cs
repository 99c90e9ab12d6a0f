/*
 * View model for a barcode-scale product list. OnNavigatedTo stores the scale item, then on a
 * background task either takes a product list passed in or loads the products stored for that
 * scale, numbers them from 1 and swaps WeightProducts on the UI dispatcher. The user can delete,
 * clear, view selected items, fill missing PLU codes from the product service, save, or save and
 * then navigate to the send-progress view. _scaleItem is set only by OnNavigatedTo and is read by
 * the select, save and send paths, so navigation must happen first. The _isSaving and _isSending
 * flags block re-entry and drive the commands' CanExecute.
 */
using Cashier.Common.Toast;
using Dapper;
using DapperExtensions;
using HandyControl.Themes;
using Infrastructure.DTO.HardwareDevice;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Product;
using System.Linq;
using HardwareDevice.Model;
using Prism.Commands;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Scales.Main.Data;
using Scales.Main.Enums;
using Scales.Main.Model;
using Scales.Main.Services;
using Scales.Main.ViewModel;
using Scales.Share.Enums;
using Scales.Share.Share;
using Shared.Util.Helper;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Threading.Tasks;
using Infrastructure.NotifyBase;
using Mapster;
using NLog;
using Prism.Ioc;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using UserControl = System.Windows.Controls.UserControl;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace MiveDor.Cashier.Client.ViewModels
{
    public class SendProductViewModel : ScaleBase, INavigationAware
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        private readonly IRegionManager _regionManager;
        private readonly IContainerProvider _containerProvider;
        private BarcodeScaleItem _scaleItem;

        /// <summary>
        /// Backing field for FuncReturn; nothing shown here reads the stored delegate.
        /// </summary>
        private Func<NavigationParameters, bool> dw;
        public Func<NavigationParameters, bool> FuncReturn
        {
            get => dw;
            set
            {
                // Delegate Equals compares target and method, so assigning an equivalent delegate
                // raises no notification.
                if (Equals(dw, value))
                    return;
                dw = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(FuncReturn)));
            }
        }

        #region 绑定属性
        private ObservableCollection<ScaleSelectProductModel> weightProducts = new ObservableCollection<ScaleSelectProductModel>();
        public ObservableCollection<ScaleSelectProductModel> WeightProducts
        {
            get => weightProducts;
            set
            {
                if (Equals(weightProducts, value))
                    return;
                // The count and the three command names are raised only when a different
                // collection instance is assigned. Clear or Remove on the existing collection do
                // not reach this setter, which is why ClearProduct and Delete set
                // SelectdCategoryCount themselves.
                SetProperty(ref weightProducts, value);
                SelectdCategoryCount = weightProducts.Count;
                // These command properties build a new DelegateCommand on every read, so raising
                // their names makes bindings fetch fresh instances.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ClearProductCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectProductCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DeleteCommand)));
            }
        }

        private int selectdCategoryCount;
        /// <summary>
        /// Mirrors WeightProducts.Count. It is kept in step by the WeightProducts setter,
        /// ClearProduct and Delete, not by AutoAddPLU, which edits items without adding or removing
        /// them.
        /// </summary>
        public int SelectdCategoryCount
        {
            get=>selectdCategoryCount;
            set
            {
                if (selectdCategoryCount == value)
                    return;
                SetProperty(ref selectdCategoryCount, value);
            }
        }


        /// <summary>
        /// 自动生成PLU
        /// </summary>
        public DelegateCommand AutoAddPLUCommand => new DelegateCommand(AutoAddPLU);
        /// <summary>
        /// 清空商品
        /// </summary>
        public DelegateCommand ClearProductCommand => new DelegateCommand(ClearProduct);
        /// <summary>
        /// 已勾选商品查看
        /// </summary>
        public DelegateCommand SelectProductCommand => new DelegateCommand(SelectProduct);
        /// <summary>
        /// 删除
        /// </summary>
        public DelegateCommand<object> DeleteCommand => new DelegateCommand<object>(Delete);

        /// <summary>
        /// 保存并下发条码秤商品命令（防抖动：下发期间禁止重复调用）
        /// </summary>
        private DelegateCommand sendToBalanceCommand;
        /// <summary>
        /// Cached with ??= so that RaiseCanExecuteChanged in SendToBalance acts on the same
        /// instance the view is bound to; CanExecute reads _isSending.
        /// </summary>
        public DelegateCommand SendToBalanceCommand => sendToBalanceCommand ??
            (sendToBalanceCommand = new DelegateCommand(SendToBalance, () => !_isSending));

        /// <summary>
        /// 保存命令（防抖动：保存期间禁止重复调用）
        /// </summary>
        private DelegateCommand saveCommand;
        /// <summary>
        /// Cached for the same reason as SendToBalanceCommand; CanExecute reads _isSaving.
        /// </summary>
        public DelegateCommand SaveCommand => saveCommand ??
            (saveCommand = new DelegateCommand(Save, () => !_isSaving));
        #endregion

        private readonly IProductService _productService;
        private readonly BarcodeScaleService _barcodeScaleService;

        public SendProductViewModel(IContainerProvider containerProvider, IRegionManager regionManager,
            IProductService productService, BarcodeScaleService barcodeScaleService)
            : base()
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _productService = productService;
            _barcodeScaleService = barcodeScaleService;
        }

        /// <summary>
        /// Leaving this screen clears every view from BarCodeLayerRegion, including any
        /// BarCodeSelectView opened by SelectProduct.
        /// </summary>
        protected override void Return()
        {
            _regionManager.Regions["BarCodeLayerRegion"].RemoveAll();
        }

        /// <summary>
        /// async void: exceptions are caught and logged here, because no caller could observe them.
        /// </summary>
        public async void AutoAddPLU()
        {
            try
            {
                //商品ID


                List<long> productIds = WeightProducts.Where(f => string.IsNullOrWhiteSpace(f.SteelyardCode) || f.SteelyardCode == "--").Select(f => f.SpecId).ToList();
                // Only products whose code is blank or the placeholder "--" are sent. For example,
                // with A at "--" and B at "123", only A's SpecId is requested, so B keeps its
                // code.
                if (!productIds.Any())
                {
                    ScaleToast.Show("当前无需自动生成PLU码", ToastImageType.错误);
                    return;
                }
                // The finally block closes the loading window on every exit from the try,
                // including the early return above that never showed it.
                LoadingWindowHelper.ShowLoading();
                ProductPLUUpdateDto productPLuResult = await _productService.GetProductPLUinfo(productIds);
                // A null result, a false Success or a null info list all fall through to the error
                // toast below.
                if(productPLuResult!=null&& productPLuResult.Success && productPLuResult.productPluInfo!=null)
                {
                    foreach (var item in productPLuResult.productPluInfo)
                    {
                        // Results are matched back by SpecId. Returned ids with no matching row
                        // are skipped, and if two rows share a SpecId only the first gets the
                        // code.
                        var queryData = WeightProducts.FirstOrDefault(f=>f.SpecId== item.id.ToLong());
                        if (queryData == null)
                            continue;
                        queryData.SteelyardCode = item.steelyardCode;
                    }

                    return;
                }
                // The service message is shown when present; otherwise a fixed failure text is
                // used, which also covers a null result.
                ScaleToast.Show(string.IsNullOrEmpty(productPLuResult?.Message) ? "Plu码生成失败" :productPLuResult.Message, ToastImageType.错误);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"自动生产PLU码失败:{ex.Message}");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 清除列表
        /// </summary>
        public void ClearProduct()
        {
            // Clear leaves the collection instance unchanged, so the setter does not run and the
            // count is reset by hand.
            WeightProducts.Clear();
            SelectdCategoryCount = 0;
        }
        /// <summary>
        /// 查看已勾选商品
        /// </summary>
        public void SelectProduct()
        {
            var parameters = new NavigationParameters();
            // Passes the current SpecIds and the scale item so the select view can start from what
            // is already listed.
            var selectProductIds = WeightProducts.Select(b => b.SpecId).ToList();
            parameters.Add("SelectProductIds", selectProductIds);
            parameters.Add("BarCodeScaleModel", _scaleItem);//扫码秤对象
            _regionManager.RequestNavigate("BarCodeLayerRegion", "BarCodeSelectView", parameters);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(object obj)
        {
            // Any argument that is not a ScaleSelectProductModel is ignored.
            if (obj is ScaleSelectProductModel item)
            {
                WeightProducts.Remove(item);
                SelectdCategoryCount = WeightProducts.Count;
            }
        }


        /// <summary>
        /// 保存条码秤商品（防抖动）
        /// </summary>
        private bool _isSaving = false;
        public async void Save()
        {
            // Re-entry guard: the flag is set before the first await, and CanExecute is refreshed
            // so the bound button disables while the save runs.
            if (_isSaving) return;
            _isSaving = true;
            SaveCommand.RaiseCanExecuteChanged();
            try
            {
                // An empty list stops here with a toast; returning inside the try still runs the
                // finally, which releases the flag.
                if (!WeightProducts.Any())
                {
                    ScaleToast.Show("请先选择商品", ToastImageType.错误);
                    return;
                }

                bool result = await SaveProductsAsync();
                ScaleToast.Show(result ? "保存成功" : "保存失败", ToastImageType.错误);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "保存条码秤商品异常");
                ScaleToast.Show("保存失败", ToastImageType.错误);
            }
            finally
            {
                // Reset in finally so that success, early return and exception all re-enable the
                // command.
                _isSaving = false;
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// 内部保存方法：构建 ScaleBarProductItem 列表并保存到基础档案
        /// </summary>
        private async Task<bool> SaveProductsAsync()
        {
            try
            {

                // With no products, or no scale item from navigation, this returns false without
                // calling the service.
                if (!WeightProducts.Any() || _scaleItem == null)
                    return false;

                List<ScaleBarProductItem> saveProducts = new List<ScaleBarProductItem>();
                foreach (var item in WeightProducts)
                {
                    ScaleBarProductItem saveProductItem = new ScaleBarProductItem();
                    saveProductItem.BalanceId = _scaleItem.BalanceId;
                    // HotKey is always written as an empty string; every other field is copied
                    // from the list row.
                    saveProductItem.HotKey = "";
                    saveProductItem.ScaleBarCode = item.ScaleBarCode;
                    saveProductItem.BarCode = item.BarCode;
                    saveProductItem.SteelyardCode = item.SteelyardCode;
                    saveProductItem.pName = item.pName;
                    saveProductItem.CategoryId = item.CategoryId;
                    saveProductItem.SpecId = item.SpecId;
                    saveProductItem.puName = item.puName;
                    saveProductItem.SalePrice = item.SalePrice;
                    saveProductItem.VipPrice = item.vipPrice;
                    saveProductItem.ExpireDays = item.ExpireDays;
                    // The row's WeightWay is cast to the int? stored on the save item;
                    // MainPageFromScale casts it back when loading.
                    saveProductItem.WeightWay = (int?)(item.WeightWay);
                    saveProductItem.CoverImageAddress = item.CoverImageAddress;
                    saveProducts.Add(saveProductItem);
                }

                if (saveProducts.Count == 0)
                    return false;

                //保存到基础档案
                return await _productService.SaveScaleProducts(_scaleItem.BalanceId, saveProducts.Adapt<List<ScaleBarProductItemDTO>>());
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into false, so callers see a failed save rather
                // than an exception.
                _logger.Error(ex, "保存条码秤商品异常");
                return false;
            }
        }

        /// <summary>
        /// 下发锁（防止重复发送）
        /// </summary>
        private bool _isSending = false;

        /// <summary>
        /// 保存并下发条码秤商品（含防抖：下发期间不再重复调用）
        /// </summary>
        private async void SendToBalance()
        {
            // Same guard pattern as Save, using _isSending and SendToBalanceCommand.
            if (_isSending) return;
            _isSending = true;
            SendToBalanceCommand.RaiseCanExecuteChanged();

            try
            {
                if (!WeightProducts.Any())
                {
                    ScaleToast.Show("请先选择商品", ToastImageType.错误);
                    return;
                }
                // Only null, empty or whitespace codes block sending here. The popup stays open
                // for 3 seconds and the send lock is held until the delay ends, because the
                // finally block runs after this return.
                if (WeightProducts.Any(f=>string.IsNullOrWhiteSpace(f.SteelyardCode)))
                {
                    this.IsPopOpen = true;
                    await Task.Delay(3000);
                    this.IsPopOpen = false;

                    return;
                }

                // 保存到数据库
                bool saveResult = await SaveProductsAsync();
                // Nothing is sent unless the database save succeeds, so what the progress view
                // sends matches what was just saved.
                if (!saveResult)
                {
                    _logger.Warn("条码秤商品保存数据库失败，已中止传秤");
                    ScaleToast.Show("保存失败，未下发到秤，请重试", ToastImageType.错误);
                    return;
                }

                // 保存成功后，导航到进度页
                var parameters = new NavigationParameters();
                // One BarcodeSendList holds every listed product (mapped with Mapster) for the
                // single scale in _scaleItem.
                var list = new List<BarcodeSendList>();
                list.Add(new BarcodeSendList()
                {
                    Products = WeightProducts.Adapt<List<ScaleBarProductItem>>(),
                    ScaleItem = _scaleItem
                });

                parameters.Add("BarcodeSendList", list);
                // The progress view opens in BarCodeHostRegion, not in BarCodeLayerRegion, which
                // Return clears.
                _regionManager.RequestNavigate("BarCodeHostRegion", "ScaleProcessView", parameters);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "保存并下发条码秤商品异常");
                ScaleToast.Show("下发失败", ToastImageType.错误);
            }
            finally
            {
                // Released in finally once navigation has been requested; ScaleProcessView's own
                // work is not awaited here.
                _isSending = false;
                SendToBalanceCommand.RaiseCanExecuteChanged();
            }
        }

        //OnNavigatedTo在IsNavigationTarget后执行
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each navigation overwrites _scaleItem; MainPageFromScale dereferences it without a
            // null check.
            _scaleItem = navigationContext.Parameters.GetValue<BarcodeScaleItem>("BarCodeScaleModel");
            ReqSourceType type = navigationContext.Parameters.GetValue<ReqSourceType>("ReqSourceType");

            // Loading runs on a thread-pool thread; both loaders post the final WeightProducts
            // assignment back to the dispatcher, because bound collections must be replaced on the
            // UI thread.
            Task.Run(() =>
            {
                // Any source type other than SelectProduct reloads the products stored for the
                // scale.
                if (type == ReqSourceType.SelectProduct)
                {
                    var pl = navigationContext.Parameters.GetValue<List<ScaleSelectProductModel>>("ProductList");
                    SelectProductFromScale(pl);
                }
                else
                {
                    MainPageFromScale();
                }
            });
        }

        /// <summary>
        /// 获取秤上存储的条码秤应用程序数据
        /// </summary>
        private void MainPageFromScale()
        {
            // A null or empty result returns early and leaves the current list untouched.
            var data = _productService.GetAllScaleBarProducts(_scaleItem.BalanceId);
            if (data == null || !data.Any())
                return;

            // Each stored item is copied into a list row; WeightWay is cast to ProductWeightWay.
            var products =  new List<ScaleSelectProductModel>();
            foreach (var item in data)
            {
                ScaleSelectProductModel scaleProductModel = new ScaleSelectProductModel();
                scaleProductModel.SpecId = item.SpecId;
                scaleProductModel.Id = item.Id;
                scaleProductModel.CategoryId = item.CategoryId;
                scaleProductModel.pName = item.pName;
                scaleProductModel.puName = item.puName;
                scaleProductModel.SalePrice = item.SalePrice;
                scaleProductModel.vipPrice = item.VipPrice; 
                scaleProductModel.ExpireDays = item.ExpireDays;
                scaleProductModel.WeightWay = (ProductWeightWay)item.WeightWay;
                scaleProductModel.CoverImageAddress = item.CoverImageAddress;
                scaleProductModel.BarCode = item.BarCode;
                scaleProductModel.ScaleBarCode = item.ScaleBarCode;
                scaleProductModel.SteelyardCode = item.SteelyardCode;
                products.Add(scaleProductModel);
            }
            // Clears the service's list after copying; the rows keep their own copies of the
            // fields.
            data.Clear();
            //排序
            int index = 1;
            // Display numbers start at 1 in list order, so three items get 1, 2 and 3.
            products.ForEach(item =>
            {
                item.Index = index++;
            });
            // Assigning a new collection goes through the setter, which updates
            // SelectdCategoryCount and refreshes the command bindings.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                WeightProducts = new ObservableCollection<ScaleSelectProductModel>(products);
            }));

        }


        private void SelectProductFromScale(List<ScaleSelectProductModel> list)
        {
            // A null list leaves WeightProducts as it was.
            if (list != null)
            {
                //排序
                int index = 1;
                // Index is written onto the passed-in objects themselves, numbered 1..n in list
                // order.
                list.ForEach(item =>
                {
                    item.Index = index++;
                });
                Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    WeightProducts = new ObservableCollection<ScaleSelectProductModel>(list);
                }));

            }
        }

        /// <summary>
        /// Always true, so this instance is reused and each navigation runs OnNavigatedTo again,
        /// replacing the list.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
        }

        private bool isPopOpen;
        /// <summary>
        /// Set by SendToBalance to show the missing-code popup for 3 seconds.
        /// </summary>
        public bool IsPopOpen
        {
            get => isPopOpen;
            set
            {
                if (isPopOpen == value)
                    return;
                SetProperty(ref isPopOpen, value);
            }
        }


    }
}
