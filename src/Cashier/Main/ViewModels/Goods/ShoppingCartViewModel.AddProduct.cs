/*
 * Routes scanner and keyboard input on the ordering screen, adds products to the cart, and follows
 * the electronic scale. DoEnter classifies each entered code and sends it to payment, member
 * lookup, packaged-barcode lookup, keyword search or a tare QR popup. Products reach the cart
 * through Add_Product, which runs scale and quantity checks and then SetSubProduct to attach
 * component products before handing off to the cart service. Scale readings arrive in
 * OnWeightReceived, which stores _weightData, weightStatus, NetWeight and TareWeight for
 * Add_Product, Combine and AI recognition to read later, while _isAiStart stops AI recognition
 * from starting more than once per weighing. The file also holds the commands for order remark,
 * combine, cash box and group-buy verification.
 */
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Scales.Share.Interface;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Cashier.Business.Product;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Validation;
using Cashier.Core.Enums;
using Cashier.Core.Event;
using Cashier.Core.Model;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Main.Business;
using Cashier.Main.Extens;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.FreshWeight;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Pay.GroupBuy;
using Cashier.Model.Context;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.Model.Product;
using Cashier.Model.ViewBindable;
using Cashier.Service.Common;
using Cashier.Service.Product;
using Cashier.Service.Singleton;
using Cashier.Service.Sys.Setting;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Cashier.Interfaces;
using Cashier.Interfaces.HotKey;
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Enums;
using HardwareDevice.Enums;
using HardwareDevice.EleScale;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Helper;
using HardwareDevice.Model;
using Infrastructure;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Printer.Core.Interface;
using Product.Core.Interfaces;
using Cashier.Main.Views.Remark;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 点单
    /// </summary>
    public partial class ShoppingCartViewModel : BindableBase, INavigationAware, IHotKey
    {
        #region 键盘输入

        /// <summary>
        /// Handles Enter from the input box. The finally block clears the input on every exit,
        /// including the early returns and any exception, so the next scan always starts from an
        /// empty box.
        /// </summary>
        public void DoEnter(string input)
        {
            try
            {
                _logger.Info($"点单页面按回车键，当前输入内容：[{input}]");
                // While the search panel is open, Enter runs the search instead of treating the
                // text as a scan. The return still passes through the finally clear.
                if (SearchVisibility == Visibility.Visible)
                {
                    // 查询商品描述,防止查询商品后温秤查询记录还存在
                    SearchCommandMethod();
                    return;
                }

                // Clears the box before the payment check, so input that is ignored below does not
                // stay on screen.
                ClearInputCode();
                // While the previous order's payment flow is still open, every scan is dropped.
                if (PayConfig.Instance.IsPay)
                {
                    _logger.Info("由于上笔订单流程未完结，忽略本次输入");
                    return; //忽略输入
                }

                // Whitespace-only input trims to empty and returns without any action.
                var code = input.Trim();

                if (string.IsNullOrEmpty(code))
                {
                    return;
                }
                // The stopwatch exists only when debug logging is on. Otherwise it stays null,
                // which is why every later use goes through ?.
                PeriodStopwatch periodStopwatch = null;
                if (_logger.IsDebugEnabled)
                {
                    periodStopwatch = new("点单页面执行回车事件");
                    periodStopwatch.Start();
                }


                //根据输入内容判断类型
                var intputType = CodeHelper.ResolveCodeType(code, BarcodeScaleManager.Instance.ScaleRules);
                // The switch below branches on this classification. Any type without a case does
                // nothing in the switch, but it still reaches the refresh check after it.
                _logger.Info($"当前条码code={code},解析结果={intputType.GetDescription()}");
                periodStopwatch?.AddPeriodAndSetNextStart("分析输入内容类型");
                //扫描临时二维码

                switch (intputType)
                {
                    case EnumAnalyzeCodeType.MobilyPay:
                        // A payment code is passed to the pay command only when AutoScanPay is
                        // enabled. Otherwise it is dropped without a message.
                        if (GlobalObject.SaleConfig.AutoScanPay)
                        {
                            _containerProvider.Resolve<PayCommandManager>().HomeSearchTextScanCode(code);
                        }
                        break;
                    case EnumAnalyzeCodeType.MemberCode:
                        // The returned task is discarded, so DoEnter runs on to its end and clears
                        // the input without waiting for the member lookup.
                        _ = MemberPayCode(code, periodStopwatch);
                        break;
                    // The scale-barcode parse in AddBarCodeBalance is tried only when the plain
                    // catalog lookup finds nothing. The not-found message appears only when both
                    // fail.
                    case EnumAnalyzeCodeType.PackagedProduct:
                        //有码商品上架
                        var isExitProduct = _productService.IsExistProductByBarCode(code);
                        //来电条码商品上架
                        if (!isExitProduct)
                        {
                            isExitProduct = AddBarCodeBalance(code);
                        }

                        if (!isExitProduct)
                        {
                            var errorMsg = $"未找到商品【{code}】，您可前往小程序或后台进行添加";

                            CyMessageBox.Show(Strings.Common_OperateTip, errorMsg, CyMessageBoxButton.Close);
                        }
                        periodStopwatch?.AddPeriodAndSetNextStart("添加预包装商品");
                        break;
                    case EnumAnalyzeCodeType.Product:
                        //回车搜索
                        ProductSearchingProcess.ConfirmSearchAsync(code);
                        break;
                    case EnumAnalyzeCodeType.WeighSingle:
                        // 扫描去皮二维码
                        var weightPkg = ScaleManager.Instance.ScaleWeightData;
                        Task.Run(async () =>
                        {
                            if (weightPkg != null)
                            {
                                ScaleManager.Instance.Tare();
                            }

                            await PopForm.PopScaleTwoDimensionCode(code);
                        });
                        break;
                }
                //搜索结果为空时,刷新销售商品页面,以便输入条码时,还原搜索结果
                if (intputType != EnumAnalyzeCodeType.Product) // 回车查询更新销售商品页面
                {
                    // If the last live search found nothing, the product page still shows an empty
                    // result. Any non-search scan republishes the refresh to restore the current
                    // category, then resets the flag so the refresh runs only once.
                    if (ProductSearchingProcess.Searcher.IsLastResultEmpty)
                    {
                        _eventAggregator.GetEvent<RefreshProductEvent>().Publish("重新加载");
                        ProductSearchingProcess.Searcher.IsLastResultEmpty = false;
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("由于上次实时搜索结果为空，重新显示当前商品分类");
                        }
                    }
                }
                // Timing is logged only on paths that reach this point. The early returns inside
                // the try skip it.
                periodStopwatch?.StopAndLog();
            }
            finally
            {
                ClearInputCode();
            }
        }

        /// <summary>
        /// 处理无码商品
        /// </summary>
        /// <param name="amountString"></param>
        private void AddNoBarCodeProduct(string amountString)
        {
            // Adds an amount-based line using the catalog product with barcode "999999", taking
            // the first match. Assert throws with the NoProducts description if there is none, and
            // nothing is added.
            var amount = amountString.EnsureAmount();

            var product = _productService.GetProductsByBarcode("999999", Pos.Instance.Data.ProductShowInfo.IsShowProductSpec).FirstOrDefault();
            Assert.NotNull(product, Infrastructure.ExceptionHandling.ErrorCode.NoProducts.GetDescription());

            // Forces the product to be treated as not weighed before the cart service receives it.
            product.weightWay = WeightType.NotWeighty.GetHashCode();
            _shoppingCartService.AddNoBarCodeProduct(product, amount);
        }


        /// <summary>
        /// 处理无码称重商品
        /// </summary>
        /// <param name="priceString"></param>
        /// <param name="weightString"></param>
        private void AddNoBarCodeProduct(string priceString, string weightString)
        {
            var amount = priceString.EnsureAmount();//金额
            decimal weight; //重量
            // The TryParse result is ignored, so a weight string that cannot be parsed (for
            // example "abc") leaves weight at 0. Parsing uses the current culture.
            decimal.TryParse(weightString, out weight);

            var product = _productService.GetProductsByBarcode("999998", Pos.Instance.Data.ProductShowInfo.IsShowProductSpec).FirstOrDefault();
            Assert.NotNull(product, "未找到无码商品或当前不可售，请前往商户后台添加条码为[999998]的无码称重商品或上架");

            // The product's unit is set to the configured weigh unit, so the line carries the same
            // unit the scale reports in.
            product.puName = GlobalObject.SaleConfig.WeighUnitTypeNew.ToString();
            product.weightWay = WeightType.Weighty.GetHashCode();
            _shoppingCartService.AddNoBarCodeProduct(product, amount, weight);
        }
        #endregion


        /// <summary>
        /// 添加来电条码的商品
        /// </summary>
        /// <param name="code"></param>
        private bool AddBarCodeBalance(string code)
        {
            // Parses the code with the configured barcode-scale rules. The item code loses its
            // leading zeros, for example "00123" becomes "123", before the scale-code lookup. A
            // null or empty item code is passed through unchanged.
            var parsedData = BarcodeScaleHelper.ParseScaleBarcode(BarcodeScaleManager.Instance.ScaleRules, code);
            var itemCode = parsedData.ItemCode;
            if (!string.IsNullOrEmpty(itemCode))
            {
                itemCode = itemCode.TrimStart('0');
            }

            var product = _productService.GetProductsByScaleBarCode(itemCode, Pos.Instance.Data.ProductShowInfo.IsShowProductSpec);
            _logger.Info($"原始条码：{code},解析结果={parsedData.ToIgnoreJsn()},条码秤条码查询到商品：{product?.ToIgnoreJsn()}");
            // Returns false when no product matches or its components cannot be set. The packaged
            // line, built with the parsed barcode data, is added only on the true path.
            if (product == null) return false;
            if (!SetSubProduct(product))
            {
                return false;
            }
            _shoppingCartService.AddPackagedOrderItem(product, parsedData);
            return true;
        }

        /// <summary>
        /// 添加商品搜索结果回调
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="searchResultType"></param>
        /// <param name="productList"></param>
        private void OnProductSearched(string keyword, ProductSearchResultType searchResultType,
            List<PosProductModelDto> productList)
        {
            // 搜索结果仅有一个则直接添加到购物车
            if (searchResultType == ProductSearchResultType.OnlyOneExact)
            {
                // The returned task is not awaited. Only the first entry of an exact single match
                // is added.
                Add_Product(productList.First());
            }
            else if (searchResultType == ProductSearchResultType.MultiSpecificationsExact)
            {
                // An exact match on several specs hands the whole list to SelectGoodsViewModel so
                // the cashier can pick one. Every other result type is shown as an empty result
                // for the keyword.
                _containerProvider.Resolve<SelectGoodsViewModel>().LoadMoreSpecProduct(productList);
            }
            else
            {
                _containerProvider.Resolve<SelectGoodsViewModel>().ShowKeywordEmptyResult(keyword);
            }
        }

        /// <summary>
        /// 电子秤添加商品判断
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        private bool ScaleAddCheck(PosProductModelDto product)
        {
            // Non-weighed products always pass. Weighed products are rejected only when continuous
            // weighing is on and the last reading's net weight is negative, for example -0.05. If
            // there has been no reading yet, the null comparison is false, so the product passes.
            if (product.weightWay != WeightType.Weighty.GetHashCode())
            {
                return true;
            }

            if (!ScaleManager.Instance.IsContinuousWeight)
            {
                return true;
            }

            if (_weightData?.NetWeight < 0)
            {
                return false;
            }

            return true;
        }

        #region 增加商品

        /// <summary>
        /// 添加商品到购物车项
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public async Task Add_Product(PosProductModelDto product)
        {
            // Exceptions from this check and from the checks below propagate to the caller.
            // AddSelectedProduct catches OperationCancelledException separately from other
            // failures.
            await UpdateItemCheck();

            if (!ScaleAddCheck(product)) // 电子秤检查
            { 
                Toast.Show("电子秤读数异常，请检查商品是否放置正确", IconTypeEnum.Warning);
                return;
            }

            // Hides the search panel. In the FreshWeight business version, the top-bar search is
            // exited as well.
            SearchVisibility = Visibility.Collapsed;
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshWeight)
            {
                _containerProvider.Resolve<MainTopBarViewModel>().ExitSearch();
            }

            // Runs before the quantity check. If it throws, nothing is added.
            ProductHelper.CheckForSale(product);

            //检查该购物车商品是否已满最大购买数量
            if (product.weightWay == WeightType.NotWeighty.GetHashCode())
            {
                // An existing line counts as the same product only when both the spec id and the
                // product id match. The add is blocked only when that line's quantity equals
                // QuantityMax exactly.
                var cartingSameProductItem =
                    ShoppingCartItems.Where(x => x.SpecId == product.specId && x.ProductId == product.id)
                        .FirstOrDefault();
                if (cartingSameProductItem != null && cartingSameProductItem.SaleQuantity == ShareData.QuantityMax)
                {
                    Toast.Show($"数量最大支持【{ShareData.QuantityMax}】", IconTypeEnum.Warning);
                    return;
                }
            }

            // Bundle and mixed products with no components stop here, after SetSubProduct has
            // already shown its message.
            if (!SetSubProduct(product))
            {
                return;
            }


            // Starts from the current scale net weight, whatever the product type.
            var quantity = NetWeight;

            //成份商品不进行单位转换，在添加时已进行
            if (product.IsWeight())
            {
                // Converts the reading from the configured scale unit to the product's unit. For
                // example, if GetRatio returns 1000, a reading of 0.5 becomes 500.
                quantity = NetWeight * GlobalObject.SaleConfig.WeighUnitTypeNew.GetRatio(product.puName);
            }

            // weightStatus is the last status stored by OnWeightReceived.
            _shoppingCartService.AddProduct(product, quantity, weightStatus);
        }

        /// <summary>
        /// 商品成分操作
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public bool SetSubProduct(PosProductModelDto product)
        {
            //理论上只有捆绑类商品有子商品，目前是为了兼容历史错误数据
            if (product.ptype == (int)ProductType.Binding || product.ptype == (int)ProductType.Mixed)
            {
                // Only Binding and Mixed products are looked up. Every other type returns true
                // with no changes. The match is the contacted product whose ParentId equals this
                // product's spec id.
                var productBySpecId = _productContactService
                    .GetContactedProductsBySpecIds(_productService, _productDetailInfoService, new List<long> { product.specId }).Find(o => o.ParentId == product.specId);
                // 捆绑，混售类商品没有成分，提示后返回
                if (productBySpecId == null)
                {
                    var msg = product.ptype == (int)ProductType.Binding
                        ? $"【{product.barCode} {product.name}】为捆绑商品，"
                        : $"[{product.barCode} {product.name}]为混售商品，";
                    var errorMsg = msg + "当前未绑定成分商品，请绑定后再进行销售或退货！";
                    // Invoke waits until the message box call has run on the UI thread, then false
                    // is returned.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        CyMessageBox.Show("操作提示", errorMsg ?? "", CyMessageBoxButton.Close);
                    });
                    return false;
                }

                // DefaultChildProduct is set for every matched bundle. groupRule comes from the
                // first child's contact and stays null when Children is null.
                product.DefaultChildProduct = productBySpecId;
                //string => (选1_可不选1/选1_必选1/全选)
                product.groupRule = productBySpecId.Children?[0].Contact.GroupRule;
                // A rule starting with '1' marks the product as an optional combo and leaves
                // ChildProduct unset. Any other rule, including null, assigns the full component
                // set to ChildProduct.
                if (!string.IsNullOrEmpty(product.groupRule) && product.groupRule[0] == '1')
                {
                    product.IsComboOptioonProduct = true;
                }
                else
                {
                    product.IsComboOptioonProduct = false;
                    product.ChildProduct = productBySpecId;
                }
            }

            return true;
        }

        /// <summary>
        /// 添加选中的商品
        /// </summary>
        /// <param name="message"></param>
        public async void AddSelectedProduct(MessageBase message)
        {
            // Acts only on AddProduct messages with exactly one parameter. The parameter is read
            // with "as", so a non-product value reaches IsWeightStable as null.
            if (message == null)
            {
                return;
            }

            if (message.OpType == MessageOpType.AddProduct && ((object[])message.Params).Length == 1)
            {
                var product = ((object[])message.Params)[0] as PosProductModelDto;
                if (!IsWeightStable(product))
                {
                    return;
                }

                // Add_Product is awaited, so the input is cleared after the add has finished.
                try
                {
                    await Add_Product(product);
                }
                catch (OperationCancelledException)
                {
                    // The check that cancelled has already told the cashier.
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "添加商品失败");
                    CyMessageBox.Show(Strings.Common_OperateTip, ex.Message, CyMessageBoxButton.Close);
                }
                // Both catches swallow the exception, so the input is cleared whether the add
                // succeeded, was cancelled or failed.
                ClearInputCode();
            }
        }
        #endregion


        #region 订单备注

        /// <summary>
        /// Each read of this property builds a new DelegateCommand, unlike TuanGouCmd, which caches
        /// its instance.
        /// </summary>
        public DelegateCommand OrderRemarkCmd => new DelegateCommand(OrderRemarkMethod);

        /// <summary>
        /// 挂单备注命令
        /// </summary>
        private void OrderRemarkMethod()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderDetail, true))
            {
                return;
            }

            // The remark view receives a callback under the key "callback". Whatever string the
            // view passes to it is saved through UpdateOrderRemark.
            var p = new NavigationParameters
            {
                {
                    "callback", new Action<string>(result =>
                    {
                        UpdateOrderRemark(result);
                    })
                }
            };
            _regionManager.RequestNavigate("MaskHost", nameof(RemarkView), p);
        }

        #endregion

        #region 拼单界面

        public DelegateCommand CombineCmd => new DelegateCommand(Combine);

        /// <summary>
        /// 拼单
        /// </summary>
        private void Combine()
        {
            // Needs the merge permission, a non-empty cart and a selected weighed line.
            // Promotional gift lines and lines with a verification number return without any
            // message.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.MergeOrderButton, true))
            {
                return;
            }
            if (!ShoppingCartItems.Any())
            {
                Toast.Show("请选择称重商品", IconTypeEnum.Warning);
                return;
            }
            if (SelectedOrderItem == null)
            {
                Toast.Show("请选择称重商品", IconTypeEnum.Warning);
                return;
            }
            if (!SelectedOrderItem.IsWeight())
            {
                Toast.Show("请选择称重商品", IconTypeEnum.Warning);
                return;
            }

            if (SelectedOrderItem.IsPromoGiveProduct || !string.IsNullOrEmpty(SelectedOrderItem.VerifyNo)) return;

            NavigationParameters param = new NavigationParameters();
            // The combine view receives the selected line and the current net weight at the moment
            // of navigation.
            param.Add("ProductInfo", SelectedOrderItem);
            param.Add("Weight", NetWeight);

            // Unsubscribing before subscribing keeps CombineRes registered only once, however many
            // times Combine runs.
            _eventAggregator.GetEvent<CombineEvent>().Unsubscribe(CombineRes);
            _eventAggregator.GetEvent<CombineEvent>().Subscribe(CombineRes);
            _navManager.RequestNavigate<CombineView>("MaskHost", param);
        }

        #endregion


        #region 开钱箱
        /// <summary>
        /// 开钱箱
        /// </summary>
        public DelegateCommand OpenBoxCmd => new DelegateCommand(OpenBox);
        /// <summary>
        /// 开钱箱
        /// </summary>
        public void OpenBox()
        {
            //权限判断: 开钱箱
            if (!PermissionsManager.Instance
                    .IsCurrentUserHasResource(ResourceAuthKey.OpenTheCashBoxView, true))
            {
                return;
            }
            // Opens the cash drawer only after the permission check above has passed.
            _printerModulsService.OpenCash();
        }
        #endregion
        #region 团购
        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public DelegateCommand TuanGouCmd => _tuanGouCmd ?? (_tuanGouCmd = new DelegateCommand(TuangGou));
        /// <summary>
        /// 团购核销
        /// </summary>
        private async void TuangGou()
        {
            try
            {
                // Exceptions from any step, including this offline check, are caught below and
                // only logged.
                _operationCheck.OfflineFuncCheck();
                if (!CheckTuangGouStatus())
                {
                    return;
                }
                NavigationParameters param = null;

                // If the group-voucher pay way is refused, its option in the more-pay list is
                // unchecked so the screen does not show it as selected.
                if (!await _containerProvider.Resolve<ShoppingCartService>().CheckPayWay(PmSignType.GroupVoucher))
                {
                    // 复原选项
                    var tuangouOption = _containerProvider.Resolve<FW_MorePayViewModel>().PaymentOptions?
                        .FirstOrDefault(x => x.PmSignType == PmSignType.GroupVoucher);
                    if (tuangouOption != null)
                    {
                        tuangouOption.IsChecked = false;
                    }
                    return;
                }
                param = new();
                // Both parameters tell the group-buy view which pay source it serves and whether
                // pay ways with a prior deduction are filtered out.
                param.Add("IsNotSupportedVoucher", true); //是否过滤支付方式前有抵扣
                param.Add("paySource", PaySource.TuangouMarketingPayApp);
                _navManager.RequestNavigate<GroupBuyView>("MaskHost", param);
            }
            catch (Exception ex)
            {
                _logger.Error(exception: ex, message: "团购业务处理异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 检查团购服务状态
        /// </summary>
        /// <returns></returns>
        public bool CheckTuangGouStatus()
        {
            // Any OpenStatus other than 1 counts as not opened. Mobile POS gets a plain notice.
            // Other channels get a warning whose "去开通" button, when chosen, navigates to the
            // service market. The method returns false either way.
            if (LocalCouponInfo.OpenStatus != 1)
            {
                if (GlobalData.Instance.CurAppType == AppChannelType.手机POS)
                {
                    CyMessageBox.Show(LocalizationHelper.GetString("Common_Tip"), "您暂未开通团购业务，请联系客户经理开通后，再使用该功能",
                         CyMessageBoxButton.Close, LocalizationHelper.GetString("Common_GotIt"));
                }
                else
                {
                    //弹出开通服务窗口
                    if (CyMessageBox.Show_WarningModel("暂未开通团购业务", CyMessageBoxButton.Close, "去开通", "",
                            new CyMessagePart { Text = "请前往", Color = CustomBrushes.Color666 },
                            new CyMessagePart { Text = "个人中心 > 服务市场", Color = CustomBrushes.Color157CF6 },
                            new CyMessagePart { Text = "开通后，再核销团购券码", Color = CustomBrushes.Color666 }))
                    {
                        NavigationParameters param = new NavigationParameters();
                        param.Add("Title", Strings.SM_ServiceMark);
                        _navManager.IRegionManager.RequestNavigate("MainSecondRegion", "ServiceMarkMainView", param);
                    }
                }
                return false;
            }
            // Second gate: at least one authorized platform is required. The message names the app
            // channel and the current store.
            if (!(LocalCouponInfo.AuthorizationPlatform as List<object>).Any())
            {
                var appChannelName = "收银管家";
                if (GlobalData.Instance.CurAppType == AppChannelType.手机POS)
                {
                    appChannelName = "示例收银助手APP";
                }
                CyMessageBox.Show_ErrorModel("暂未授权团购业务",
                                    $"您暂未授权外部团购平台，可在{appChannelName}-团购管理>团购授权中完成【{Global.UserInfo.user_info.storeName}】门店团购授权", "确认");
                return false;
            }

            return true;
        }

        #endregion
        /// <summary>
        /// 开启电子秤重量监听
        /// </summary>
        private async void StartScale()
        {
            // Removing the handler before adding it keeps exactly one subscription. After a
            // one-second wait the weight is polled directly, and only a stable reading is pushed
            // through OnWeightReceived.
            _logger.Info("收到电子秤开启消息");
            // 发送读取消息
            ScaleManager.Instance.OnWeightReceived -= OnWeightReceived;
            ScaleManager.Instance.OnWeightReceived += OnWeightReceived;

            // 获取当前重量,如果秤一直稳定，则无法获取到当前重量
            await Task.Delay(1000);

            // 来商品之后,开始读取重量
            var weight = ScaleManager.Instance.GetWeightAndConvert();
            if (weight != null && weight.Status is WeightStatusNew.Stable)
            {
                OnWeightReceived(weight);
                _logger.Info($"购物车获取重量：{weight}");
            }
        }

        /// <summary>
        /// 关闭电子秤重量监听，清空重量和皮重
        /// </summary>
        private void StopScale()
        {
            _logger.Info("收到电子秤关闭消息");
            // The handler is removed before Stop, so no late reading can overwrite the zeroed
            // NetWeight and TareWeight set below.
            ScaleManager.Instance.OnWeightReceived -= OnWeightReceived;
            // Meter 页面不关闭之后会一直获取，导致无法去除皮重
            ScaleManager.Instance.Stop();
            var zero = 0.000M;
            NetWeight = zero;
            TareWeight = zero;
        }
        /// <summary>
        /// Returns immediately if the scale is already connected, so repeated calls do not create a
        /// second scale. The scale is started with the saved unit, and the start call is not
        /// awaited before the handler is attached.
        /// </summary>
        public void StartBalanceListeningAsync()
        {
            //等待电子秤初始化完成
            if (ScaleManager.Instance.IsConnect)
            {
                return;
            }

            //EScaleConfig是电子秤初始化完成的依据，如果为空表示未启用电子秤，直接返回
            var eScaleConfig = _scaleConfigService.GetScaleConfig();
            if (eScaleConfig == null)
            {
                _logger.Info($"当前未启用电子秤，跳过监听电子秤重量数据");
                return;
            }

            ScaleManager.Instance.CreateScale(eScaleConfig);
            var unit = _scaleConfigService.GetSavedUnit();
            ScaleManager.Instance.StartAsync(unit);
            ScaleManager.Instance.OnWeightReceived -= OnWeightReceived;
            ScaleManager.Instance.OnWeightReceived += OnWeightReceived;
        }

        /// <summary>
        /// 商品单位变更，修改当前重量单位
        /// </summary>
        /// <param name="obj"></param>
        private void OnScaleUnit(string obj)
        {
            // Does nothing while the scale is disconnected. Otherwise it re-reads the weight and
            // pushes it through OnWeightReceived, so the displayed values follow the new unit. The
            // message text is only logged.
            if (!ScaleManager.Instance.IsConnect) return;
            try
            {
                _logger.Info("收到电子秤单位修改消息:" + obj);
                var weightData = ScaleManager.Instance.GetWeightAndConvert();
                if (weightData != null)
                {
                    OnWeightReceived(weightData);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "单位修改更新取重失败");
            }
        }

        private void OnWeightReceived(ScaleWeightData ScaleWeightData)
        {
            if (ScaleWeightData != null && ScaleWeightData.Status == WeightStatusNew.Stable)
            {
                _logger.Info($@"收到电子秤重量数据：{ScaleWeightData.ToIgnoreJsn()}");
            }

            // The reading and its status are stored before the error check. An error reading
            // therefore still replaces _weightData and hides the stable marker, and ScaleAddCheck
            // and OnTriggerAI see that error reading.
            _weightData = ScaleWeightData;
            weightStatus = ScaleWeightData.Status;
            StableVisibility = weightStatus == WeightStatusNew.Stable ? Visibility.Visible : Visibility.Collapsed;
            //电子秤处于异常状态时,只修改底部显示的状态,重量保持最后一次正确数据.
            if (weightStatus == WeightStatusNew.Error) return;

            // AI recognition runs on the new reading before NetWeight and TareWeight are updated
            // and the event is published.
            ExecuteAiRecognition(_weightData.Status, _weightData.NetWeight);
            NetWeight = ScaleWeightData.NetWeight; //净重  
            TareWeight = ScaleWeightData.TWeight; //皮重
            var myEvent = new Cashier.Core.Event.ScaleWeight
            {
                WeightStatusNew = (int)weightStatus,
                TareWeight = ScaleWeightData.TWeight,
                NetWeight = ScaleWeightData.NetWeight
            };
            // Other views receive the same net and tare values, with the status cast to int.
            _eventAggregator.GetEvent<ScaleWeightDataEvent>().Publish(myEvent);
        }

        /// <summary>
        /// 触发AI识别
        /// </summary>
        public void OnTriggerAI()
        {
            // Runs only with AI enabled and at least one stored reading. The net weight is
            // multiplied by the kg ratio for the configured unit before the threshold check, and a
            // Pay operation is published only if the threshold is met.
            if (!Global.IsAiEnabled)
            {
                return;
            }

            if (_weightData == null)
            {
                return;
            }

            var currentWeight = _weightData.NetWeight * UnitExtensions.GetRatio("kg", GlobalObject.SaleConfig.WeighUnitTypeNew);
            _logger.Info($"[支付完成]触发AI识别称重量:{currentWeight}");
            if (!CheckAiMinValue(_weightData.Status, currentWeight))
            {
                _logger.Info("[支付完成]当前秤已稳定，但重量不符合AI识别阈值");
                return;
            }
            _eventAggregator.GetEvent<ExcuteAiEvent>().Publish(AiOperationType.Pay);
        }

        /// <summary>
        /// 检查重量是否满足AI识别最小重量
        /// </summary>
        /// <param name="status">称重状态</param>
        /// <param name="currentWeight">称重重量</param>
        /// <returns></returns>
        private bool CheckAiMinValue(WeightStatusNew status, decimal currentWeight)
        {
            // The minimum weight from the AI settings is scaled by the "g" ratio for the
            // configured unit. For example, a setting of 50 with a ratio of 0.001 gives a
            // threshold of 0.05, so a reading of 0.04 fails.
            var minValue = _posSettingService.GetAIRecognitionSetting(true).MinimumWeighingWeight * UnitExtensions.GetRatio("g", GlobalObject.SaleConfig.WeighUnitTypeNew);
            if (currentWeight < minValue)
            {
                _logger.Info($"当前重量不满足ai识别重量阈值,当前秤状态为{status.GetDescription()}，当前称重重量为:{currentWeight}，AI设置最小重量:{minValue}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 执行AI识别逻辑
        /// </summary>
        /// <param name="status">称重状态</param>
        /// <param name="currentWeight">称重重量</param>
        private void ExecuteAiRecognition(WeightStatusNew status, decimal currentWeight)
        {
            // Returns at once when AI is disabled. Other statuses besides Weighting and Stable are
            // ignored.
            if (!Global.IsAiEnabled)
            {
                return;
            }

            // A zero or negative weight means the scale was cleared. The no-weight event is
            // published and _isAiStart is reset, so the next weighing can start recognition again.
            if (currentWeight <= 0)
            {
                _logger.Info("public scale zero,_isAiStart = false");
                _eventAggregator.GetEvent<AiSNoWeightEvent>().Publish();
                _isAiStart = false;
                return;
            }

            if (status == WeightStatusNew.Weighting)
            {
                StartAiRecognition(status, currentWeight);
                return;
            }

            // A stable reading publishes the stable event only when it meets the minimum weight.
            // It does not touch _isAiStart.
            if (status == WeightStatusNew.Stable)
            {
                if (!CheckAiMinValue(status, currentWeight))
                {
                    _logger.Info("当前秤已稳定，但重量不符合AI识别阈值");
                    return;
                }
                _eventAggregator.GetEvent<AiStableEvent>().Publish();
            }
        }

        /// <summary>
        /// 开始AI识别
        /// </summary>
        /// <param name="status">称重状态</param>
        /// <param name="currentWeight">称重重量</param>
        private void StartAiRecognition(WeightStatusNew status, decimal currentWeight)
        {
            //如果AI识别已经开始，则不再重复触发
            if (_isAiStart)
            {
                return;
            }

            //检查重量阈值
            if (!CheckAiMinValue(status, currentWeight))
            {
                return;
            }

            _logger.Info($"校验通过,开始AI识别,设置ai识别标志位为true，当前重量为:{currentWeight}");
            _isAiStart = true;
            _eventAggregator.GetEvent<ExcuteAiEvent>().Publish(AiOperationType.Start);
        }

        /// <summary>
        /// 保存短信通知会员配置开关
        /// </summary>
        /// <param name="IsSendSmsMember"></param>
        public void SaveIsSendSmsMember(bool IsSendSmsMember)
        {
            // Persists the setting first, then mirrors it into GlobalData for the running session.
            _userService.SaveIsSendSmsMember(IsSendSmsMember);
            GlobalData.IsSendSmsMember = IsSendSmsMember;
        }

        /// <summary>
        /// 是否开启短信免密支付和开关
        /// </summary>
        /// <param name="IsOpenVipLoginAndPay"></param>
        public void SaveIsOpenVipLoginAndPay(bool IsOpenVipLoginAndPay)
        {
            _userService.SaveIsOpenVipLoginAndPay(IsOpenVipLoginAndPay);
            GlobalData.IsOpenVipLoginAndPay = IsOpenVipLoginAndPay;
        }
        /// <summary>
        /// With an empty cart, the callback runs and true is returned. With items, closing the
        /// dialog returns false without running the callback. Otherwise the order is either hung or
        /// cancelled with reason "离开" before the callback runs.
        /// </summary>
        public async Task<bool> CheckProductInput(Action callBack = null)
        {
            if (ShoppingCartItems.Any())
            {
                var result = CyMessageBox.ShowDialog(Strings.RegistrationTip2, Strings.OKCancelDialog22, CyMessageBoxButton.OKCancel, Strings.挂单, Strings.Leave);

                if (!result.HasValue)
                    return false;
                if (result.Value)
                {
                    HangeOrder();

                }
                else
                {
                    await CancelShopCartOrder("离开");
                    // The FreshWeight pay panel is told to close only when its region is
                    // registered.
                    if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.FreshWeight
                        && _regionManager.Regions.ContainsRegionWithName("FreshWeight_MorePay"))
                    {
                        _eventAggregator.GetEvent<FreshWeightPayCloseEvent>().Publish();
                    }
                }
            }

            callBack?.Invoke();
            return true;
        }
        /// <summary>
        /// 清空输入框内容
        /// </summary>
        private void ClearInputCode()
        {
            // Clears both this view model's code and the product selector's keyword, so the two
            // stay in step.
            ProductCode = "";
            _containerProvider.Resolve<SelectGoodsViewModel>().ClearKeyword();
        }

        /// <summary>
        /// 收银配置变更后刷新点单页上取自配置的显示
        /// </summary>
        private void RefreshSaleConfig(SaleConfig config)
        {
            TransDataVisibility = config.IsHomePageShowTransData
                ? Visibility.Visible
                : Visibility.Collapsed;
            // Exact-change mode is the inverse of the cash second-confirm setting. The keyboard is
            // enabled only when KeyboardMode is exactly "1".
            IsCashExactChange = !config.CashSecondConfirm;
            IsKeyboardEnabled = config.KeyboardMode == "1";
        }

        /// <summary>
        /// 购物车超标提示
        /// </summary>
        private void OnCartOverBorder(string message)
        {
            // Shows the cart-limit message exactly as it was received.
            CyMessageBox.Show(Strings.Common_OperateTip, message, CyMessageBoxButton.Close);
        }
    }
}
