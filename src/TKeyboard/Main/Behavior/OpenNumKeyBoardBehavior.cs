/*
 * Opens the numeric keyboard view in a Prism region when the attached element is pressed with the
 * left mouse button. It creates and adds the MivedorNumKeyBoard view to ContainerRegion on first
 * use and navigates to it with position, region and the element as parameters. Unlike the letter
 * keyboard behavior, it neither consults the keyboard enable setting nor sets KeyboardContext, and
 * when the element is a TextBox it selects all of its text after opening.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Prism.Regions;
using TKeyboard.Main.Enum;
using TKeyboard.Main.View;

namespace TKeyboard.Main.Behavior
{
    public class OpenNumKeyBoardBehavior : Behavior<UIElement>
    {
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.Register("RegionManager", typeof(IRegionManager), typeof(OpenNumKeyBoardBehavior));

        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(KeyboardPosition), typeof(OpenNumKeyBoardBehavior),
                new PropertyMetadata(KeyboardPosition.CenterBottom));

        /// <summary>
        /// Same default region as the letter keyboard, so both keyboards share one host region
        /// unless set otherwise.
        /// </summary>
        public static readonly DependencyProperty ContainerRegiondProperty =
            DependencyProperty.Register("ContainerRegion", typeof(string), typeof(OpenNumKeyBoardBehavior),
                new PropertyMetadata("MivedorKeyBoardRegion"));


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


        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;   // 订阅 PreviewMouseLeftButtonDown 事件
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Requires RegionManager; while it is null, presses are ignored.
            if (e.LeftButton == MouseButtonState.Pressed && RegionManager != null)
            {
                ShowKeyboard();
            }

        }

        private void ShowKeyboard()
        {
            string regionName = "MivedorNumKeyBoard";

            // Looks the view up by name and reuses it; only the first opening in a region creates
            // it.
            var existingView = RegionManager.Regions[ContainerRegion].GetView(regionName) as MivedorNumKeyBoard;
            if (existingView == null)
            {
                existingView = new MivedorNumKeyBoard();
                RegionManager.Regions[ContainerRegion].Add(existingView, regionName);
            }

            existingView.IsVisible = true;

            if (existingView.IsVisible)
            {
                NavigationParameters navigationParameters = new NavigationParameters
                {
                    { "position", Position },
                    { "region", ContainerRegion },
                    { "ignoreControl",AssociatedObject },
                };

                RegionManager.RequestNavigate(ContainerRegion, regionName, navigationParameters);
            }

            // Selecting all text means the first digit typed replaces the old value. The selection
            // is queued at Loaded priority so it runs after the press that opened the keyboard is
            // handled; otherwise the text box's own mouse handling would place the caret and drop
            // the selection.
            if (AssociatedObject is TextBox textBox)
            {
                textBox.Dispatcher.BeginInvoke(new Action(() =>
                {
                    textBox.SelectAll(); // 全选文本
                }), System.Windows.Threading.DispatcherPriority.Loaded);
            }

        }
    }
}
