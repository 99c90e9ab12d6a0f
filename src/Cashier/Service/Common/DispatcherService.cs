/*
 * Runs actions on the WPF application dispatcher's thread. BeginInvoke queues the action without
 * waiting. Invoke runs it inline when the caller is already on that thread, and otherwise blocks
 * until the dispatcher has run it.
 */
using Cashier.Interfaces;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Cashier.Service.Common
{
    public class DispatcherService : IDispatcherService
    {
        public void BeginInvoke(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        public void Invoke(Action action)
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Application.Current.Dispatcher.Invoke(action);
            }
        }
    }
}
