/*
 * Shows a window of product buttons for a list of variants and reports the chosen product through
 * SelectMoreSpecProductResultAction. Setting products derives the pName heading, and each Loaded
 * rebuilds uniformGrid with one MoreSpecProduct button per item, carrying the product in Tag. A
 * mouse click reports the product and closes the window. Arrow keys move a checked highlight
 * tracked by index, and Enter reports the highlighted product without closing. Escape publishes
 * UnLoadSubContentEvent instead of reporting.
 */
using Infrastructure.DTO.Product;
using PropertyChanged;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Cashier.Core.Event;
using Cashier.Model.Product;
using Cashier.UI.Controls;
using Cashier.UIPro.Prompt;
using Controls = Cashier.UI.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// MoreSpecProductView.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class MoreSpecProductView : XWindow
    {
        /// <summary>
        /// Heading text set only in the products setter: empty for a null or empty list, the first
        /// product's name when ProductHelper treats the list as one multi-spec product, and
        /// otherwise the prompt text that Loaded also tests to switch button labels to showName.
        /// </summary>
        public string pName { get; private set; }

        private List<PosProductModelDto> _products;
        public List<PosProductModelDto> products
        {
            get => _products;
            set
            {
                // Assigning the same list reference again skips recomputing pName.
                if (Equals(_products, value)) return;
                _products = value;
                pName = value.IsNullOrEmpty() ? "" : 
                    ProductHelper.IsMultiSpecProduct(value) ? 
                        value.First().name : "请选择商品";
            }
        }
        /// <summary>
        /// Callback taking a flag and the chosen product; every call in this class passes true.
        /// </summary>
        public Action<bool, PosProductModelDto> SelectMoreSpecProductResultAction;
        /// <summary>
        /// When 1, buttons show postPrice; any other value shows salePrice.
        /// </summary>
        public int PostPrice { get; set; }

        /// <summary>
        /// Position of the highlighted button in uniformGrid, where -1 means none.
        /// </summary>
        private int index = -1;
        
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;

        public MoreSpecProductView(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            InitializeComponent();
            Loaded += MoreSpecProductView_Loaded;
        }

        private void MoreSpecProductView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, so the highlight and grid are reset before
            // rebuilding to avoid duplicate buttons.
            index = -1;
            uniformGrid.Children.Clear();
            foreach (var item in products)
            {
                // Label rule: specName if present, else name cut to 10 characters plus an
                // ellipsis; a 12-character name keeps its first 10 characters.
                var txt = string.IsNullOrEmpty(item.specName) ? (item.name.Length > 10 ? item.name.Substring(0, 10) + "..." : item.name) : item.specName;
                // When pName is the prompt text, showName replaces the spec label, truncated the
                // same way.
                if (pName.Equals("请选择商品"))
                {
                    txt = item.showName.Length > 10 ? item.showName.Substring(0, 10) + "..." : item.showName;
                }
                Controls.MoreSpecProduct btn = new Controls.MoreSpecProduct
                {
                    name = txt,
                    price = PostPrice == 1 ? item.postPrice.ToString() : item.salePrice.ToString(),
                    unitName = item.puName,
                    FontSize = 20,
                    Tag = item,
                    Width = 150,
                    Height = 107,
                    Margin = new Thickness(5, 10, 5, 10),
                    Style = (Style)FindResource("MoreSpecProduct2")
                };
                btn.Click += CustomButton_Click;
                uniformGrid.Children.Add(btn);
            }
        }
        
        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            var velue = sender as Controls.MoreSpecProduct;
            // Syncs index with the clicked button before reporting.
            index = uniformGrid.Children.IndexOf(velue);
            SelectMoreSpecProductResultAction?.Invoke(true, velue.Tag as PosProductModelDto);
            this.Close();
        }

        private void txtFocus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //左键
            if (e.Key == Key.Left)
            {
                // Left stops at the first button instead of wrapping; with no highlight it starts
                // at 0.
                if (index > 0)
                {
                    index--; //进入获取焦点
                }
                else if (index < 0)
                {
                    index = 0; //进入获取焦点
                }
                ((ToggleButton)(uniformGrid.Children[index] as Controls.MoreSpecProduct))
                    .IsChecked = true;
            }
            //右键
            else if (e.Key == Key.Right)
            {
                // Right wraps from the last button back to 0; from -1 it moves to 0.
                if (index < uniformGrid.Children.Count - 1)
                {
                    index++;
                }
                else
                {
                    index = 0;
                }
                //进入获取焦点
                ((ToggleButton)(uniformGrid.Children[index] as Controls.MoreSpecProduct))
                    .IsChecked = true;
            }
            //回车键
            else if (e.Key == Key.Enter)
            {
                // With no highlight, a toast asks for a spec and nothing is reported.
                if (index == -1)
                {
                    Toast.Show("请选择规格", IconTypeEnum.Info);
                    return;
                }
                var lastbtn = uniformGrid.Children[index] as Controls.MoreSpecProduct;
                // Unlike a click, Enter leaves the window open.
                SelectMoreSpecProductResultAction?.Invoke(true, lastbtn.Tag as PosProductModelDto);
            }
            //esc退出
            else if (e.Key == Key.Escape)
            {
                _eventAggregator.GetEvent<UnLoadSubContentEvent>().Publish();
            }

            // Every key, including unlisted ones, is marked handled.
            e.Handled = true;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
