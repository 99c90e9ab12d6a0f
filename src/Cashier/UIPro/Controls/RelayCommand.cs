/*
 * Wraps a parameterless Action as an ICommand that can always run; the command parameter is
 * ignored and CanExecuteChanged is never raised here.
 */
using System;
using System.Windows.Input;

namespace Cashier.UIPro.Controls;

/// <summary>
/// 自定义command
/// </summary>
public class RelayCommand : ICommand
{
    private readonly Action _execute;

    public RelayCommand(Action execute)
    {
        _execute = execute;
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public void Execute(object? parameter)
    {
        _execute();
    }
}
