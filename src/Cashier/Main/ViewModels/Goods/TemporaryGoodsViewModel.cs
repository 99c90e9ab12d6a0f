/*
 * Runs the dialog for adding a temporary item, whose view is shown in the MaskHost region.
 * Navigation supplies a close callback under "Action" and a flag saying whether the item is
 * weighed. Enter passes the typed Amount back with an OK result; Close passes a Cancel result.
 * Both then close the MaskHost mask. Leaving the view clears Amount and Price so the next opening
 * starts empty.
 */
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.Views.Goods;
using Cashier.Model;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;
using PropertyChanged;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using NLog;
using Product.Core.Models;
using Product.Core.Interfaces;
using Product.Core;
using Prism.Ioc;
using Cashier.Infrastructure.Global;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 临时商品页面逻辑
    /// </summary>
    public class TemporaryGoodsViewModel : INavigationAware, INotifyPropertyChanged
    {
        /// <summary>
        /// The PropertyChanged weaver raises this event for the auto-properties; DoNotNotify
        /// excludes Title.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected readonly IRegionManager _regionManager;

        private NavManager _navManager;

        private TemporaryGoodsView _goodsView;

        /// <summary>
        /// 对话框接口
        /// </summary>
        private Action<IDialogResult> RequestClose;


        [DoNotNotify]
        public string Title => "添加临时商品";

        /// <summary>
        /// 价格
        /// </summary>
        public string Amount { get; set; }

        /// <summary>
        /// 商品单价 
        /// </summary>
        public string Price { get; set; }

        /// <summary>
        /// 称重商品
        /// </summary>
        public PosProductModelDto ProductWeight { get; set; }

        /// <summary>
        /// 是否是临时商品
        /// </summary>
        public bool IsCommonGoods { get; set; }

        /// <summary>
        /// 是否是称重临时商品
        /// </summary>
        public bool IsWeightGoods { get; set; }

        public DelegateCommand CloseCommand { get; set; }

        public DelegateCommand InputEnterCmd { get; set; }

        /// <summary>
        /// 重新称重
        /// </summary>
        public DelegateCommand ReGetWeightCmd { get; set; }

        public TemporaryGoodsViewModel(NavManager navManager, IRegionManager regionManager)
        {
            this._navManager = navManager;

            this.CloseCommand = new DelegateCommand(this.CloseMethod);
            this.InputEnterCmd = new DelegateCommand(this.InputEnterMethod);
            this._regionManager = regionManager;
        }

        /// <summary>
        /// 关闭弹窗方法
        /// </summary>
        private void CloseMethod()
        {
            // The Cancel result is delivered before the mask is closed.
            this.RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// 生成临时商品并关闭弹窗
        /// </summary>
        private void InputEnterMethod()
        {
            // An empty or whitespace-only amount shows a toast and leaves the dialog open.
            if (string.IsNullOrWhiteSpace(Amount))
            {
                UIPro.Prompt.Toast.Show("请输入商品价格");
                return;
            }
            // The caller receives result=true and the Amount text exactly as typed.
            DialogParameters param = new DialogParameters();
            param.Add("result", true);
            param.Add("Amount", Amount);
            this.RequestClose?.Invoke(new DialogResult(ButtonResult.OK, param));
            _navManager.CloseMask("MaskHost");
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                this.RequestClose = navigationContext.Parameters.GetValue<Action<IDialogResult>>("Action");
                IsWeightGoods = navigationContext.Parameters.GetValue<bool>(nameof(IsWeightGoods));
                // IsCommonGoods is always the inverse of IsWeightGoods.
                IsCommonGoods = !IsWeightGoods; 

                // The view instance is taken from the views active in the MaskHost region. Any
                // exception during this setup is caught and ignored, so the method simply stops.
                var item = this._regionManager.Regions["MaskHost"].ActiveViews.OfType<TemporaryGoodsView>().FirstOrDefault();
                if (item is not null)
                {
                    this._goodsView = item;

                    // Only the plain temporary-item mode moves focus to the text box.
                    if (IsCommonGoods)
                    {
                        if(_goodsView == null)
                        {
                            return;
                        }
                        //触发事件需要一定的时间，这里需要等待加载
                        Application.Current.Dispatcher.BeginInvoke(() =>
                        {
                            _goodsView.txt.Focus();
                        }, System.Windows.Threading.DispatcherPriority.ContextIdle);
                    }
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Always returns true, so navigation reuses this instance.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
            => true;

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Both fields are cleared here so the next opening starts empty.
            this.Amount = this.Price = string.Empty;
        }
    }
}
