/*
 * Opens the letter keyboard view in a Prism region when the attached element is pressed with the
 * left mouse button, or when IsAutoOpen becomes true. Each opening first records the element in
 * KeyboardContext.CurrentUIElement. It then checks KeyBoardSettings unless IsAlwaysShow is set,
 * creates and adds a MivedorKeyBoard view to ContainerRegion on first use, and navigates the
 * region to it with the behavior's settings as parameters. Nothing happens while RegionManager is
 * null.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Prism.Regions;
using TKeyboard.Main.Common;
using TKeyboard.Main.Enum;
using TKeyboard.Main.View;
using TKeyboard.Share;

namespace TKeyboard.Main.Behavior
{
    public class OpenKeyBoardBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Has no default; until a RegionManager is supplied, clicks and auto-open do nothing.
        /// </summary>
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.Register("RegionManager", typeof(IRegionManager), typeof(OpenKeyBoardBehavior));

        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(KeyboardPosition), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata(KeyboardPosition.CenterBottom));

        /// <summary>
        /// Name of the Prism region that hosts the keyboard view; ShowKeyboard indexes Regions with
        /// it, so it has to name a region known to RegionManager.
        /// </summary>
        public static readonly DependencyProperty ContainerRegiondProperty =
            DependencyProperty.Register("ContainerRegion", typeof(string), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata("MivedorKeyBoardRegion"));

        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(KeyboardType), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata(KeyboardType.LowerLetter));

        public static readonly DependencyProperty KeyboardWidthProperty =
            DependencyProperty.Register("KeyboardWidth", typeof(double), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata(750d));

        public static readonly DependencyProperty IsChineseModeProperty =
            DependencyProperty.Register("IsChineseMode", typeof(bool), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata(false));

        /// <summary>
        /// When true the keyboard opens even if KeyBoardSettings.Instance.IsKeyboardEnabled is
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsAlwaysShowProperty =
            DependencyProperty.Register("IsAlwaysShow", typeof(bool), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsAutoOpenProperty =
            DependencyProperty.Register("IsAutoOpen", typeof(bool), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata(false, OnIsAutoOpenChanged));

        public static readonly DependencyProperty IsAiModeProperty =
            DependencyProperty.Register("IsAiMode", typeof(bool), typeof(OpenKeyBoardBehavior),
                new PropertyMetadata(false));

        public IRegionManager RegionManager
        {
            get => (IRegionManager)GetValue(RegionManagerProperty);
            set => SetValue(RegionManagerProperty, value);
        }

        public KeyboardPosition Position
        {
            get => (KeyboardPosition)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public string ContainerRegion
        {
            get => (string)GetValue(ContainerRegiondProperty);
            set => SetValue(ContainerRegiondProperty, value);
        }

        public KeyboardType Type
        {
            get => (KeyboardType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        public double KeyboardWidth
        {
            get => (double)GetValue(KeyboardWidthProperty);
            set => SetValue(KeyboardWidthProperty, value);
        }

        public bool IsChineseMode
        {
            get => (bool)GetValue(IsChineseModeProperty);
            set => SetValue(IsChineseModeProperty, value);
        }

        public bool IsAlwaysShow
        {
            get => (bool)GetValue(IsAlwaysShowProperty);
            set => SetValue(IsAlwaysShowProperty, value);
        }

        public bool IsAutoOpen
        {
            get => (bool)GetValue(IsAutoOpenProperty);
            set => SetValue(IsAutoOpenProperty, value);
        }

        public bool IsAiMode
        {
            get => (bool)GetValue(IsAiModeProperty);
            set => SetValue(IsAiModeProperty, value);
        }

        private static void OnIsAutoOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the value changes to true; switching back to false does not hide the
            // keyboard.
            if (d is OpenKeyBoardBehavior behavior && (bool)e.NewValue)
            {
                // 异步执行显示操作以确保命令已完成
                behavior.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The action is queued at Loaded priority, so RegionManager is checked when
                    // the queued action runs, not when the property changes.
                    if (behavior.RegionManager != null)
                    {
                        KeyboardContext.CurrentUIElement = behavior.AssociatedObject;
                        behavior.ShowKeyboard();
                    }
                }), System.Windows.Threading.DispatcherPriority.Loaded);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The most recently attached behavior becomes the current element, even before it is
            // pressed.
            KeyboardContext.CurrentUIElement = AssociatedObject;
            // 将自身引用添加到键盘上下文

            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;   // 订阅 PreviewMouseLeftButtonDown 事件
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Clears the shared reference regardless of which element it currently points to.
            KeyboardContext.CurrentUIElement = null;
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The event is not marked handled, so the press still reaches the element itself.
            if (e.LeftButton == MouseButtonState.Pressed && RegionManager != null)
            {
                KeyboardContext.CurrentUIElement = AssociatedObject;
                ShowKeyboard();
            }

        }

        private void ShowKeyboard()
        {
            // Only IsAlwaysShow skips the global enable switch; otherwise a disabled keyboard
            // makes the call return before any view is created.
            if (!IsAlwaysShow)
            {
                // 如果既没有开启常显，也没有开启启动显示键盘提示
                if (!KeyBoardSettings.Instance.IsKeyboardEnabled)
                {
                    return;
                }
            }

            // Used both as the view's name in the region and as the navigation target.
            string regionName = "MivedorKeyBoard";

            var existingView = RegionManager.Regions[ContainerRegion].GetView(regionName) as MivedorKeyBoard;
            // The view is created and added only once per region and reused on later openings.
            if (existingView == null)
            {
                existingView = new MivedorKeyBoard();
                RegionManager.Regions[ContainerRegion].Add(existingView, regionName);
            }

            existingView.IsVisible = true;

            if (existingView.IsVisible)
            {
                // Values are read at the moment of opening, so a changed Position, Type or width
                // takes effect on the next press.
                NavigationParameters navigationParameters = new NavigationParameters
                {
                    { "position", Position },
                    { "region", ContainerRegion },
                    { "width", KeyboardWidth },
                    { "ignoreControl",AssociatedObject },
                    { "type",Type },
                    {"isChineseMode",IsChineseMode },
                    {"isAi",IsAiMode },
                };

                // Navigation runs on every opening, including when the view already existed, which
                // is how the reused view receives the new parameters.
                RegionManager.RequestNavigate(ContainerRegion, regionName, navigationParameters);
            }
        }
    }
}
