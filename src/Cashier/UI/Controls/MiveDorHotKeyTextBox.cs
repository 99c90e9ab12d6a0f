/*
 * A hotkey capture box: typed characters, paste, copy and cut are all blocked, and each key press
 * is turned by KeyboardInputHelper into a hotkey string that replaces the whole text. Every text
 * change, including those the control makes itself, executes the bound Command, and that command's
 * CanExecuteChanged drives IsEnabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.UI.Common;

namespace Cashier.UI.Controls;

/// <summary>
///     扫呗快捷键控件
/// </summary>
public class MiveDorHotKeyTextBox : TextBox, ICommandSource
{
    private static readonly Key[] whiteList = {Key.Space, Key.Back};
    public static readonly DependencyProperty CommandProperty;

    public static readonly DependencyProperty CommandParameterProperty;

    public static readonly DependencyProperty CommandTargetProperty;

    public static readonly DependencyProperty DefaultDelBtnProperty;

    public static readonly DependencyProperty SignIDProperty;

    static MiveDorHotKeyTextBox()
    {
        CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(MiveDorHotKeyTextBox), new PropertyMetadata(null, OnCommandChanged));
        CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(MiveDorHotKeyTextBox));
        CommandTargetProperty = DependencyProperty.Register(nameof(CommandTarget), typeof(IInputElement), typeof(MiveDorHotKeyTextBox));
        DefaultDelBtnProperty = DependencyProperty.Register(nameof(DefaultDelBtn), typeof(bool), typeof(MiveDorHotKeyTextBox), new PropertyMetadata(false));
        SignIDProperty = DependencyProperty.Register(nameof(SignID), typeof(long), typeof(MiveDorHotKeyTextBox), new PropertyMetadata(0L));
    }

    public MiveDorHotKeyTextBox()
    {
        DataObject.AddPastingHandler(this, OnPasting);
        CommandManager.AddPreviewCanExecuteHandler(this, OnPreviewCanExecute);
    }

    /// <summary>
    /// Refusing Paste, Copy and Cut at the CanExecute stage stops menus and shortcuts from running
    /// them; the pasting handler below cancels any paste that still begins.
    /// </summary>
    private void OnPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (e.Command == ApplicationCommands.Paste
            || e.Command == ApplicationCommands.Copy
            || e.Command == ApplicationCommands.Cut)
        {
            e.CanExecute = false;
            e.Handled = true;
        }
    }

    private void OnPasting(object sender, DataObjectPastingEventArgs e)
    {
        e.CancelCommand();
    }

    protected override void OnGotFocus(RoutedEventArgs e)
    {
        base.OnGotFocus(e);
        if (!string.IsNullOrEmpty(Text)) SelectionStart = Text.Length;
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        // Marking all text input handled keeps typed characters out, so the text changes only
        // through the Text assignments in OnPreviewKeyDown.
        e.Handled = true;
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        if (e.Key == Key.None) return;

        // With Alt held, WPF reports Key.System and puts the real key in SystemKey.
        var key = e.Key == Key.System ? e.SystemKey : e.Key;

        if (key == Key.Tab)
        {
            // Tab is swallowed, so it cannot move focus out of this box.
            e.Handled = true;
            return;
        }

        if (IsReadOnly) return;


        if (key == Key.Delete || key == Key.Back) //如果是删除操作
        {
            // The shortened text comes from KeyboardInputHelper.FastDeleteKey; on an empty box the
            // key is left unhandled.
            if (!string.IsNullOrEmpty(Text))
            {
                Text = KeyboardInputHelper.FastDeleteKey(Text); //快捷键
                SelectionStart = Text.Length;
                e.Handled = true;
            }

            return;
        }

        var hotkeyStr = string.Empty;
        // A key and modifier set that pass both checks become one combined string; otherwise a key
        // passing IsFNumberHotKey is named alone. If neither applies, hotkeyStr stays empty and
        // the current text is kept.
        if (KeyboardInputHelper.IsCanUsableHotKey(key) && KeyboardInputHelper.IsCanUseModifierKeys(e.KeyboardDevice.Modifiers))
        {
            hotkeyStr = KeyboardInputHelper.ConbinKeysConvertString(e.KeyboardDevice.Modifiers, key);
        }
        else if (KeyboardInputHelper.IsFNumberHotKey(key))
        {
            hotkeyStr = KeyboardInputHelper.GetKeyName(key);
        }

        //不需要组合键 
        if (whiteList.Contains(key)) hotkeyStr = KeyboardInputHelper.GetKeyName(key);

        if (!string.IsNullOrEmpty(hotkeyStr))
        {
            // The hotkey replaces the whole text rather than being inserted at the caret.
            Text = hotkeyStr;
            SelectionStart = Text.Length;
        }
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);
        // Runs on each change, so every captured hotkey or deletion executes Command once. Setting
        // Text to the value it already has raises no change, so pressing the same hotkey twice
        // executes it only once.
        OnStartCommand();
        if (!string.IsNullOrEmpty(Text)) SelectionStart = Text.Length;
    }

    private void OnStartCommand()
    {
        var command = Command;
        if (command != null)
        {
            // Routed commands run against CommandTarget; other commands receive only the
            // parameter.
            if (command is RoutedCommand routed)
                routed.Execute(CommandParameter, CommandTarget);
            else
                Command.Execute(CommandParameter);
        }
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var ctl = (MiveDorHotKeyTextBox) d;

        // Moving the subscription from the old command to the new one keeps IsEnabled tied to the
        // current command only. IsEnabled is not checked when a command is assigned, only when
        // that command raises CanExecuteChanged.
        if (e.OldValue is ICommand oldCommand) oldCommand.CanExecuteChanged -= ctl.CanExecuteChanged;
        if (e.NewValue is ICommand newCommand) newCommand.CanExecuteChanged += ctl.CanExecuteChanged;
    }

    private void CanExecuteChanged(object sender, EventArgs e)
    {
        if (Command != null)
        {
            var command = Command as RoutedCommand;

            IsEnabled = command != null ? command.CanExecute(CommandParameter, CommandTarget) : Command.CanExecute(CommandParameter);
        }
    }

    public ICommand Command
    {
        get => (ICommand) GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public IInputElement CommandTarget
    {
        get => (IInputElement) GetValue(CommandTargetProperty);
        set => SetValue(CommandTargetProperty, value);
    }

    public bool DefaultDelBtn
    {
        get => (bool) GetValue(DefaultDelBtnProperty);
        set => SetValue(DefaultDelBtnProperty, value);
    }

    /// <summary>
    /// 当前签名ID
    /// </summary>
    public long SignID
    {
        get => (long) GetValue(SignIDProperty);
        set => SetValue(SignIDProperty, value);
    }
}
