/*
 * Lets the user reorder the OperationMenu collection of the OperationAreaMainViewModel set as
 * DataContext. An item can be dragged onto another, or moved by the Top, Up and Down handlers.
 * _draggedItem carries the dragged item from the mouse-move handler, which starts the drag, to the
 * drop handler, which does the move. Each completed reorder publishes DragDropCompleteEvent. Top
 * always rebuilds the collection after moving, and Up and Down rebuild it only when an end slot
 * changes.
 */
using static Cashier.Infrastructure.Message.CommonMessage;
using Cashier.Main.ViewModels.OperationArea;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.OperationArea
{
    /// <summary>
    /// OperationAreaMainView.xaml 的交互逻辑
    /// </summary>
    public partial class OperationAreaMainView : UserControl
    {
        /// <summary>
        /// This is the pointer position, relative to the root as GetPosition(null) gives it, where
        /// the drag candidate was picked; the drag threshold is measured from this point.
        /// </summary>
        private Point _startPoint;
        /// <summary>
        /// Item under the pointer when the drag began. Set on the first move with the left button
        /// down, cleared in ItemsControl_Drop, when a drag ends, or on a move with the button up.
        /// </summary>
        private object _draggedItem;
        private readonly IEventAggregator _ea;

        public OperationAreaMainView(IEventAggregator eventAggregator)
        {
            _ea = eventAggregator;
            InitializeComponent();
        }

        private void ItemsControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The start point and item are recorded on the first move with the button down,
                // not on the press itself, so the drag distance counts from that first move.
                if (_draggedItem == null)
                {
                    _startPoint = e.GetPosition(null);
                    _draggedItem = ((FrameworkElement)e.OriginalSource).DataContext;
                }

                var diff = _startPoint - e.GetPosition(null);
                // A drag starts only after the pointer passes the system minimum drag distance on
                // either axis, so small movements during a click don't start one.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    if (sender is ItemsControl itemsControl && _draggedItem != null)
                    {
                        // DoDragDrop returns only after the drop ends, so ItemsControl_Drop still
                        // sees _draggedItem set. Clearing it afterwards readies the next gesture.
                        DragDrop.DoDragDrop(itemsControl, _draggedItem, DragDropEffects.Move);
                        _draggedItem = null;
                    }
                }
            }
            else
            {
                _draggedItem = null;
            }
        }


        private void ItemsControl_Drop(object sender, DragEventArgs e)
        {
            if (_draggedItem != null)
            {
                var itemsControl = sender as ItemsControl;
                // The target is the data item under the pointer. Dropping an item on itself does
                // nothing.
                var droppedOn = ((FrameworkElement)e.OriginalSource).DataContext;
                if (itemsControl != null && droppedOn != null && droppedOn != _draggedItem)
                {
                    var operationMenu = DataContext as OperationAreaMainViewModel;

                    if (operationMenu != null)
                    {
                        // The as casts give null for items that are not OperationMenu, which
                        // normally makes IndexOf return -1 and fail the check below. Example:
                        // dragging index 4 onto index 1 puts the item at 1 and shifts the old
                        // items at 1 to 3 down by one.
                        int oldIndex = operationMenu.OperationMenu.IndexOf(_draggedItem as OperationMenu);
                        int newIndex = operationMenu.OperationMenu.IndexOf(droppedOn as OperationMenu);
                        if (oldIndex >= 0 && newIndex >= 0) // 确保索引有效
                        {
                            operationMenu.OperationMenu.Move(oldIndex, newIndex);

                            // 拖拽完成
                            _ea.GetEvent<DragDropCompleteEvent>().Publish();
                        }
                    }
                }

                _draggedItem = null;
            }
        }


        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void Top(object sender, RoutedEventArgs e)
        {
            var droppedOn = ((FrameworkElement)e.OriginalSource).DataContext;
            if (itemsControl != null && droppedOn != null)
            {
                var operationMenu = DataContext as OperationAreaMainViewModel;

                if (operationMenu != null)
                {
                    int oldIndex = operationMenu.OperationMenu.IndexOf(droppedOn as OperationMenu);
                    operationMenu.OperationMenu.Move(oldIndex, 0);
                    // After the move, OperationMenu is assigned a new collection in the new order,
                    // replacing the instance that was moved in place.
                    operationMenu.OperationMenu = new System.Collections.ObjectModel.ObservableCollection<OperationMenu>(operationMenu.OperationMenu);
                    // 拖拽完成
                    _ea.GetEvent<DragDropCompleteEvent>().Publish();
                }

            }
        }

        private void Up(object sender, RoutedEventArgs e)
        {
            var droppedOn = ((FrameworkElement)e.OriginalSource).DataContext;
            if (itemsControl != null && droppedOn != null)
            {
                var operationMenu = DataContext as OperationAreaMainViewModel;

                if (operationMenu != null)
                {
                    int oldIndex = operationMenu.OperationMenu.IndexOf(droppedOn as OperationMenu);
                    operationMenu.OperationMenu.Move(oldIndex, oldIndex - 1);

                    // The rebuild happens only when the first or last slot changes. With five
                    // items, moving index 1 up makes it first, and moving index 4 up takes it off
                    // the end, so both rebuild; moving index 2 up does not.
                    if (oldIndex <= 1 || oldIndex >= operationMenu.OperationMenu.Count - 1)
                    {
                        operationMenu.OperationMenu = new System.Collections.ObjectModel.ObservableCollection<OperationMenu>(operationMenu.OperationMenu);
                    }
                    // 拖拽完成
                    _ea.GetEvent<DragDropCompleteEvent>().Publish();
                }
            }
        }

        private void Down(object sender, RoutedEventArgs e)
        {
            var droppedOn = ((FrameworkElement)e.OriginalSource).DataContext;
            if (itemsControl != null && droppedOn != null)
            {
                var operationMenu = DataContext as OperationAreaMainViewModel;

                if (operationMenu != null)
                {
                    int oldIndex = operationMenu.OperationMenu.IndexOf(droppedOn as OperationMenu);
                    operationMenu.OperationMenu.Move(oldIndex, oldIndex + 1);

                    // This mirrors Up. With five items, moving index 3 down makes it last, and
                    // moving index 0 down takes it off the front, so both rebuild; moving index 1
                    // down does not.
                    if (oldIndex >= operationMenu.OperationMenu.Count - 2 || oldIndex == 0)
                    {
                        operationMenu.OperationMenu = new System.Collections.ObjectModel.ObservableCollection<OperationMenu>(operationMenu.OperationMenu);
                    }
                    // 拖拽完成
                    _ea.GetEvent<DragDropCompleteEvent>().Publish();
                }
            }
        }
    }
}
