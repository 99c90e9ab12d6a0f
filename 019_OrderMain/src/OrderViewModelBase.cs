using System.ComponentModel;
using Shared.Language;

namespace Order.Main
{
    public class OrderViewModelBase : INotifyPropertyChanged
    {
        public OrderViewModelBase()
        {
        }

        /// <summary>
        /// No code here raises this event; PropertyChanged.Fody can weave raising into implementing
        /// classes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
