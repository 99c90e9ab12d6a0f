/*
 * Lets callers hand an action to a dispatcher through either Invoke or BeginInvoke.
 */
using System;

namespace Cashier.Interfaces
{
    public interface IDispatcherService
    {
        void Invoke(Action action);
        void BeginInvoke(Action action);
    }
}
