/*
 * Full-window modal used as Prism's dialog host. Once the window handle exists, it copies the
 * owner's position and rendered size so it covers the owner. When closed, it hands activation back
 * to the owner. A scan command republishes scanned text through the injected event aggregator. The
 * IDialogWindow members are implemented explicitly and each one forwards to the matching Window
 * member.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Windows;
using System.Windows.Input;
using Cashier.Common.Event;

namespace Cashier.Common.Modal
{
    /// <summary>
    /// 这段代码是一个 WPF 应用程序中的窗口类，名为 BaseModal。以下是该窗口的简要功能概述以及与 Prism 框架的交互：
    /// 继承关系和接口实现：
    /// 这个类继承自 Window 类，并实现了 IDialogWindow 接口。这意味着它可以作为一个对话框窗口使用，并且可以接收 Prism 框架提供的对话框操作。
    /// 事件聚合器（IEventAggregator）：
    /// 通过构造函数注入了事件聚合器 eventAggregator，用于发布扫描事件。
    /// 命令（Command）：
    /// ScanCommand 是一个命令对象，用于处理扫描条形码或二维码的操作。它通过 DelegateCommand 实现，将 Scan 方法与该命令关联。在用户点击或触发某个操作时，将会调用 Scan 方法。
    /// 方法和属性：
    /// Scan(string str)：处理条形码或二维码的扫描事件，通过事件聚合器发布一个事件。
    /// OnClosed(EventArgs e)：重写 OnClosed 方法，用于在窗口关闭时激活其所有者窗口。
    /// BaseModal_SourceInitialized：在窗口加载初始化时设置窗口的位置和大小。
    /// Result：实现了 IDialogWindow 接口的属性，用于存储对话框的结果。
    /// 总结来说，BaseModal 类是一个覆盖其所有者窗口的对话框窗口，它通过 Prism 框架的事件聚合器和命令功能实现与其他部分的交互。当用户触发某个扫描操作时，它会将扫描的结果通过事件通知给其他组件处理。
    /// </summary>
    public partial class BaseModal : Window,IDialogWindow
    {
        private IEventAggregator _eventAggregator;
        public BaseModal(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            // SourceInitialized fires after the handle is created but before the first display, so
            // the owner must already be assigned for the sizing to take effect.
            SourceInitialized += BaseModal_SourceInitialized;
            _eventAggregator = eventAggregator;
        }

        private DelegateCommand<string> scanCommand;
        /// <summary>
        /// Created on first access, and the same instance is returned afterwards.
        /// </summary>
        public ICommand ScanCommand => scanCommand ?? (scanCommand = new DelegateCommand<string>(Scan));
        private void Scan(string str)
        {
            // The string is published as received, null included.
            _eventAggregator.GetEvent<ModelScanBarCodeEvent>().Publish(str);
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Without this, focus may go to another application after the modal closes. Nothing
            // happens when there is no owner.
            this.Owner?.Activate();
        }

        private void BaseModal_SourceInitialized(object? sender, EventArgs e)
        {
            if (Owner != null)
            {
                // The Top and Left of a maximized owner hold its restore bounds, so the modal is
                // placed at the screen origin instead.
                if (Owner.WindowState == WindowState.Maximized)
                {
                    Top = 0;
                    Left = 0;
                }
                else
                {
                    Top = Owner.Top;
                    Left = Owner.Left;
                }
                // ActualWidth and ActualHeight are the rendered size, which stays valid when Width
                // and Height are unset.
                Width = Owner.ActualWidth;
                Height = Owner.ActualHeight;
            }
        }
        /// <summary>
        /// Holds the outcome that the dialog service reads after the window closes.
        /// </summary>
        public IDialogResult Result { get; set; }

        /// <summary>
        /// Each explicit member maps to the Window member of the same name, so the interface and
        /// the window never hold separate state.
        /// </summary>
        object IDialogWindow.Content { get => this.Content; set => this.Content = value; }
        void IDialogWindow.Close()
        {
            this.Close();
        }
        Window IDialogWindow.Owner { get => this.Owner; set => this.Owner = value; }

        void IDialogWindow.Show()
        {
            this.Show();
        }

        bool? IDialogWindow.ShowDialog()
        {
            return this.ShowDialog();
        }

        object IDialogWindow.DataContext { get => base.DataContext; set => base.DataContext = value; }


        event RoutedEventHandler IDialogWindow.Loaded { add => this.Loaded+=value; remove => this.Loaded-=value; }
        event EventHandler IDialogWindow.Closed { add => this.Closed += value; remove => this.Closed -= value; }
        event System.ComponentModel.CancelEventHandler IDialogWindow.Closing { add => this.Closing += value; remove => this.Closing -= value; }

        Style IDialogWindow.Style { get => this.Style; set => this.Style = value; }
    }
}
