/*
 * Attached properties that mark each top-level GroupItem container of a grouped ListBox with
 * whether any item in its group is selected, so XAML can style group headers from
 * HasSelectedItems. Turning IsEnabled on subscribes to SelectionChanged and computes the flags
 * once. Turning it off unsubscribes and leaves the last flags in place.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cashier.UIPro.Behavior;

public static class GroupItemHelper
{
    /// <summary>
    /// Written only by UpdateGroupSelectionState and read from XAML on GroupItem containers.
    /// </summary>
    public static readonly DependencyProperty HasSelectedItemsProperty =
        DependencyProperty.RegisterAttached(
            "HasSelectedItems",
            typeof(bool),
            typeof(GroupItemHelper),
            new PropertyMetadata(false));

    public static bool GetHasSelectedItems(GroupItem item)
        => (bool)item.GetValue(HasSelectedItemsProperty);

    public static void SetHasSelectedItems(GroupItem item, bool value)
        => item.SetValue(HasSelectedItemsProperty, value);

    #region IsEnabled

    public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.RegisterAttached(
            "IsEnabled",
            typeof(bool),
            typeof(GroupItemHelper),
            new PropertyMetadata(false, OnIsEnabledChanged));

    public static bool GetIsEnabled(ListBox listBox)
        => (bool)listBox.GetValue(IsEnabledProperty);

    public static void SetIsEnabled(ListBox listBox, bool value)
        => listBox.SetValue(IsEnabledProperty, value);

    #endregion

    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ListBox listBox)
        {
            if ((bool)e.NewValue)
            {
                listBox.SelectionChanged += OnListBoxSelectionChanged;
                // 初始化状态
                UpdateGroupSelectionState(listBox);
            }
            else
            {
                listBox.SelectionChanged -= OnListBoxSelectionChanged;
            }
        }
    }

    private static void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ListBox listBox)
        {
            UpdateGroupSelectionState(listBox);
        }
    }

    private static void UpdateGroupSelectionState(ListBox listBox)
    {
        // Forces container generation so ContainerFromItem can return GroupItems. Without it,
        // groups not yet laid out would fail the GroupItem check and be skipped.
        listBox.UpdateLayout(); // 确保容器生成

        // A view without grouping has no Groups, so every flag is left unchanged.
        if (listBox.Items?.Groups == null)
        {
            return;
        }

        for (var i = 0; i < listBox.Items.Groups.Count; i++)
        {
            // Groups without a generated container are skipped and keep their previous flag.
            if (listBox.Items.Groups[i] is CollectionViewGroup group
                && listBox.ItemContainerGenerator.ContainerFromItem(group) is GroupItem groupItem)
            {
                // For example, group {A, B} with B selected gives true, and a group with no
                // selected items gives false.
                var hasSelection = group.Items.Cast<object>()
                                        .Any(item => listBox.SelectedItems.Contains(item));
                SetHasSelectedItems(groupItem, hasSelection);
            }
        }
    }
}
