/*
 * Holds one process-wide "previous order" value and raises PropertyChanged when it is replaced, so
 * that bound views can refresh. It is reached only through Instance, because the constructor is
 * private.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Cashier.Common.Global;
using Cashier.Dtos.Order;
namespace Cashier.Main.Business.Order

{
    public class PreviousOrderServer : INotifyPropertyChanged
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the single instance once, even on concurrent
        /// first access.
        /// </summary>
        private static readonly Lazy<PreviousOrderServer> _lazyServiceManager = new Lazy<PreviousOrderServer>(() => new PreviousOrderServer());

        public static PreviousOrderServer Instance => _lazyServiceManager.Value;

        private PreviousOrderServer()
        {
        }

        private LsOrderEntityDto _preOrder;

        public LsOrderEntityDto PreOrder
        {
            get => _preOrder;
            set
            {
                // Uses object.Equals, so assigning the same reference, or a value equal by the
                // type's Equals, raises no event.
                if (Equals(_preOrder, value)) return;
                _preOrder = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
