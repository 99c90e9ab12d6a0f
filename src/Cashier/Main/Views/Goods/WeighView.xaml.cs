/*
 * Shows live scale readings: net and tare weight, unit, and empty and stable indicators. It also
 * offers zero and tare buttons with matching hotkeys. The constructor subscribes to aggregator
 * events for weight data, scale visibility, unit, continuous-weighing mode and hotkey load and
 * unload, and these handlers write dependency properties bound by the XAML. On Loaded it fills the
 * display from the scale manager's last reading, or with an empty zero reading when no scale is
 * connected, then registers hotkeys. Tare and zero delegate to the shopping cart view model and
 * then recolor the tare indicator.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Cashier.Core.Event;
using Cashier.Infrastructure;
using Cashier.Main.Business.HotKey;
using Cashier.Main.ViewModels.Goods;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.UI.Controls;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using NLog;
using Prism.Commands;
using Prism.Events;
using Scales.Share.Interface;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// WeighView.xaml 的交互逻辑
    /// </summary>
    public partial class WeighView
    {
        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so every WeighView instance shares this flag. It is changed only by DropTare
        /// (true) and Zero (false), and it decides the tare indicator's color.
        /// </summary>
        private static bool IsPeel = false;

        /// <summary>
        /// Brushes for the lit and unlit states of the empty, stable and tare indicators.
        /// </summary>
        private readonly SolidColorBrush selectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00AD72"));

        private readonly SolidColorBrush unselectedColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ACACAC"));

        /// <summary>
        /// Status from the most recent OnWeighMessage; it is written only inside the dispatcher
        /// callback.
        /// </summary>
        private WeightStatusNew weightStatus;

        /// <summary>
        /// Defaults to true and is recomputed on every resize: true when the width is above 500
        /// pixels.
        /// </summary>
        public static readonly DependencyProperty IsExpandProperty =
            DependencyProperty.Register("IsExpand", typeof(bool), typeof(WeighView), new PropertyMetadata(true));

        public bool IsExpand
        {
            get => (bool)GetValue(IsExpandProperty);
            set => SetValue(IsExpandProperty, value);
        }


        public static readonly DependencyProperty ShowThicknessProperty =
            DependencyProperty.Register("ShowThickness", typeof(Thickness), typeof(WeighView), new PropertyMetadata(new Thickness(8, 0, 0, 0)));

        public Thickness ShowThickness
        {
            get => (Thickness)GetValue(ShowThicknessProperty);
            set => SetValue(ShowThicknessProperty, value);
        }

        /// <summary>
        /// Net weight text with three decimals, for example 1.25 becomes "1.250". It keeps "0.000"
        /// until the first reading arrives.
        /// </summary>
        public static readonly DependencyProperty RightWeightProperty =
            DependencyProperty.Register("RightWeight", typeof(string), typeof(WeighView), new PropertyMetadata("0.000"));

        public string RightWeight
        {
            get => (string)GetValue(RightWeightProperty);
            set => SetValue(RightWeightProperty, value);
        }

        public static readonly DependencyProperty TareWeightProperty =
            DependencyProperty.Register("TareWeight", typeof(string), typeof(WeighView), new PropertyMetadata("0.000"));

        public string TareWeight
        {
            get => (string)GetValue(TareWeightProperty);
            set => SetValue(TareWeightProperty, value);
        }



        /// <summary>
        /// Caption above the net weight. Loaded sets it, and it changes again whenever continuous
        /// weighing is toggled.
        /// </summary>
        public static readonly DependencyProperty NewWeightTextProperty =
            DependencyProperty.Register("NewWeightText", typeof(string), typeof(WeighView), new PropertyMetadata(""));



        public string NewWeightText
        {
            get => (string)GetValue(NewWeightTextProperty);
            set
            {
                SetValue(NewWeightTextProperty, value);
            }
        }



        /// <summary>
        /// The "kg" default is replaced in the constructor from the sale config and later by
        /// OnScaleUnit.
        /// </summary>
        public static readonly DependencyProperty UnitNameProperty =
            DependencyProperty.Register("UnitName", typeof(string), typeof(WeighView), new PropertyMetadata("kg"));

        public string UnitName
        {
            get => (string)GetValue(UnitNameProperty);
            set => SetValue(UnitNameProperty, value);
        }

        /// <summary>
        /// Shortcut caption for the zero button. ShowCommUseHotKey fills it, and it is empty while
        /// shortcut display is off.
        /// </summary>
        public static readonly DependencyProperty ZeroShortcutKeyProperty =
            DependencyProperty.Register("ZeroShortcutKey", typeof(string), typeof(WeighView), new PropertyMetadata(""));

        public string ZeroShortcutKey
        {
            get => (string)GetValue(ZeroShortcutKeyProperty);
            set => SetValue(ZeroShortcutKeyProperty, value);
        }

        /// <summary>
        /// Shortcut caption for the tare button, filled and cleared together with ZeroShortcutKey.
        /// </summary>
        public static readonly DependencyProperty DropTareShortcutKeyProperty =
            DependencyProperty.Register("DropTareShortcutKey", typeof(string), typeof(WeighView), new PropertyMetadata(""));

        public string DropTareShortcutKey
        {
            get => (string)GetValue(DropTareShortcutKeyProperty);
            set => SetValue(DropTareShortcutKeyProperty, value);
        }

        public static readonly DependencyProperty LoadCommandProperty =
            DependencyProperty.Register("LoadCommand", typeof(ICommand), typeof(WeighView), new PropertyMetadata(null));

        public ICommand LoadCommand
        {
            get => (ICommand)GetValue(LoadCommandProperty);
            set => SetValue(LoadCommandProperty, value);
        }

        public WeighView()
        {
            InitializeComponent();

            Loaded += WeighView_Loaded;

            SizeChanged += WeighView_SizeChanged;

            // When the sale config's WeightType is "0", the view starts collapsed; a later
            // ScaleIsShowEvent can show it again.
            HideWin(Cashier.Infrastructure.Global.GlobalObject.SaleConfig.WeightType == "0");

            UnitName = Cashier.Infrastructure.Global.GlobalObject.SaleConfig.WeighUnitTypeNew;
            IEventAggregator eventAggregator = GlobalContainer.Resolve<IEventAggregator>();
            // Prism runs these handlers on the publisher's thread by default. This is why the
            // weight, visibility and tare updates go through the Dispatcher.
            eventAggregator.GetEvent<ScaleWeightDataEvent>().Subscribe(OnWeighMessage);
            eventAggregator.GetEvent<ScaleIsShowEvent>().Subscribe(OnScaleChangeEvent);
            eventAggregator.GetEvent<ScaleUnitEvent>().Subscribe(OnScaleUnit);
            eventAggregator.GetEvent<ScaleContinuousWeightEvent>().Subscribe(OnScaleContinuousWeightChange);
            eventAggregator.GetEvent<HomeHotHeyLoadEvent>().Subscribe(OnHotKeyLoad);
            eventAggregator.GetEvent<HomeHotHeyUnLoadEvent>().Subscribe(OnHotKeyUnLoad);
        }

        private void WeighView_Loaded(object sender, RoutedEventArgs e)
        {
            // The plain net-weight caption is set first, so it stays when no scale config is
            // returned.
            NewWeightText = Shared.Language.Strings.Strings.Net_Weight;

            EScaleConfig conf = GlobalContainer.Resolve<IScaleConfigService>().GetScaleConfig();
            if (conf != null)
            {
                OnScaleContinuousWeightChange(conf.IsEnableContinuousWeighing);
            }

            // Hotkeys are registered on load even if no HomeHotHeyLoadEvent has been published
            // yet.
            OnHotKeyLoad();

            if (HardwareDevice.EleScale.ScaleManager.Instance.IsConnect)
            {
                // The manager's last reading is copied into the same ScaleWeight shape the event
                // carries, so one handler draws both. Status is cast to int to match
                // WeightStatusNew.
                var scaleWeightData = HardwareDevice.EleScale.ScaleManager.Instance.ScaleWeightData;

                // If the scale is connected but has no reading yet, nothing is pushed and the
                // displayed defaults remain.
                if (scaleWeightData != null)
                {
                    ScaleWeight scaleWeight = new ScaleWeight();
                    scaleWeight.NetWeight = scaleWeightData!.NetWeight;
                    scaleWeight.TareWeight = scaleWeightData!.TWeight;
                    scaleWeight.WeightStatusNew = (int)scaleWeightData!.Status;
                    OnWeighMessage(scaleWeight);
                }
            }
            else
            {
                // With no scale connected the display shows 0.000 net, 0.000 tare and the empty
                // indicator lit.
                var scaleWeightData = new ScaleWeight();

                scaleWeightData.NetWeight = 0;
                scaleWeightData.TareWeight = 0;
                scaleWeightData.WeightStatusNew = (int)WeightStatusNew.Empty;

                OnWeighMessage(scaleWeightData);
            }
        }

        private void OnScaleContinuousWeightChange(bool isContinuous)
        {
            if (isContinuous)
            {
                // A fixed caption used only in continuous mode; the normal caption comes from the
                // localized strings.
                NewWeightText = "净重（连续称重）";
            }
            else
            {
                NewWeightText = Shared.Language.Strings.Strings.Net_Weight;
            }
        }

        /// <summary>
        /// 接收设置的秤单位变化
        /// </summary>
        /// <param name="unitName"></param>
        private void OnScaleUnit(string unitName)
        {
            // The unit is also written back into the global sale config, so a WeighView
            // constructed later starts with it.
            Cashier.Infrastructure.Global.GlobalObject.SaleConfig.WeighUnitTypeNew = unitName;
            UnitName = unitName;
        }

        private void OnScaleChangeEvent(bool IsOpen)
        {
            // False from the event hides the view and true shows it.
            HideWin(!IsOpen);
        }

        private void HideWin(bool hide)
        {
            // Invoke blocks the calling thread until the UI thread has applied the new visibility.
            Dispatcher.Invoke(() =>
            {
                if (hide)
                {
                    Visibility = Visibility.Collapsed;
                }
                else
                {
                    Visibility = Visibility.Visible;
                }
            });
        }

        private void OnWeighMessage(ScaleWeight scaleWeight)
        {
            // BeginInvoke queues the update without blocking the publisher. For example, a net
            // weight of 1.2 and tare of 0.05 display as "1.200" and "0.050".
            Dispatcher.BeginInvoke(new Action(() =>
            {
                RightWeight = scaleWeight.NetWeight.ToString("0.000");
                TareWeight = scaleWeight.TareWeight.ToString("0.000");
                weightStatus = (WeightStatusNew)scaleWeight.WeightStatusNew;

                SetWeightStatus(weightStatus);
            }));
        }

        private void SetWeightStatus(WeightStatusNew status)
        {
            // At most one indicator is lit. Empty lights bNoWeight, Stable lights bStable, and any
            // other status value leaves both unlit.
            switch (status)
            {
                case WeightStatusNew.Empty: // 无重量选择的背景色
                    bNoWeight.Background = selectedColor;
                    bStable.Background = unselectedColor;
                    break;
                case WeightStatusNew.Stable: // 稳定选择的背景色
                    bNoWeight.Background = unselectedColor;
                    bStable.Background = selectedColor;
                    break;
                default:
                    bNoWeight.Background = unselectedColor;
                    bStable.Background = unselectedColor;
                    break;
            }
        }

        private void WeighView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Above 500 pixels the first column gets a 12-pixel right margin and sp is shown. At
            // 500 or less the right margin is 0 and sp is Hidden, which keeps its layout space,
            // unlike Collapsed.
            IsExpand = ActualWidth > 500;

            if (IsExpand)
            {
                fristCol.Margin = new Thickness(12, 0, 12, 0);
                ShowThickness = new Thickness(8, 0, 0, 0);
                sp.Visibility = Visibility.Visible;
            }
            else
            {
                fristCol.Margin = new Thickness(12, 0, 0, 0);
                ShowThickness = new Thickness(8, 0, 0, 0);
                sp.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 去皮
        /// </summary>
        public void DropTare()
        {
            // The shared flag is set before the cart view model tares the scale, so SetPeelStatus
            // then lights the tare indicator.
            IsPeel = true;
            Cashier.Infrastructure.GlobalContainer.Resolve<ShoppingCartViewModel>().Peel();
            SetPeelStatus();
        }

        private void DropTare_Click(object sender, RoutedEventArgs e)
        {
            DropTare();
        }

        public void Zero()
        {
            // Clears the shared tare flag before asking the cart view model to zero the scale, so
            // the indicator goes unlit.
            IsPeel = false;
            Cashier.Infrastructure.GlobalContainer.Resolve<ShoppingCartViewModel>().WeightClear();
            SetPeelStatus();
        }

        private void Zero_Click(object sender, RoutedEventArgs e)
        {
            Zero();
        }

        private void SetPeelStatus()
        {
            // DropTare and Zero are public and are also reached from hotkey commands, so the brush
            // change is marshalled to the UI thread.
            Dispatcher.Invoke(() =>
            {
                bPeelSkin.Background = IsPeel ? selectedColor : unselectedColor;
            });
        }

        private void OnHotKeyUnLoad()
        {
            UnRegisterHotHey();
        }

        private void OnHotKeyLoad()
        {
            // Both keys are cleared before binding, so each load event rebinds them from the
            // current hotkey table instead of adding to older bindings.
            UnRegisterHotHey();
            RegisterHotHey();
            ShowCommUseHotKey();
        }

        /// <summary>
        /// 展示常用的快捷键
        /// </summary>
        private void ShowCommUseHotKey()
        {
            // When shortcut display is on, the whole hotkey table is read and the key text for
            // tare and clear-zero is taken from it.
            if (Cashier.Infrastructure.GlobalContainer.Resolve<UserService>().IsShowShortcutKey())
            {
                var dal = new Cashier.Data.DAL.EntityBaseDAL<pos_hotkey_new>();
                var list = dal.GetAll();
                DropTareShortcutKey = HotKeyManager.GetHotKeyStr(list, MivedorHotKeyType.M_Peel);

                ZeroShortcutKey = HotKeyManager.GetHotKeyStr(list, MivedorHotKeyType.M_ClearZero);
            }
            else
            {
                DropTareShortcutKey = string.Empty;
                ZeroShortcutKey = string.Empty;
            }
        }

        /// <summary>
        /// 快捷键注册
        /// </summary>
        private void RegisterHotHey()
        {
            // With hotkeys disabled nothing is bound; OnHotKeyLoad has already unregistered the
            // previous bindings before this call.
            if (!HotKeyManager.IsEnableHotKey())
            {
                return;
            }

            var dal = new Cashier.Data.DAL.EntityBaseDAL<pos_hotkey_new>();
            var list = dal.GetAll();

            // Hotkey commands call the click handlers with null sender and arguments, which those
            // handlers never read.
            HotKeyManager.BindMainHotKey(list, MivedorHotKeyType.M_ClearZero, new DelegateCommand(() =>
            {
                Zero_Click(null, null);
            }), null);

            HotKeyManager.BindMainHotKey(list, MivedorHotKeyType.M_Peel, new DelegateCommand(() =>
            {
                DropTare_Click(null, null);
            }), null);
        }

        /// <summary>
        /// 取消注册
        /// </summary>
        private void UnRegisterHotHey()
        {
            // Unregisters exactly the two hotkey types that RegisterHotHey binds.
            HotKeyManager.UnRegisterMainHotHey(new List<MivedorHotKeyType>() { MivedorHotKeyType.M_ClearZero, MivedorHotKeyType.M_Peel });
        }
    }
}
