/*
 * Freezable holder for any object in Data, so that bindings declared in resources can reach a
 * value such as a DataContext.
 */
using System.Windows;

namespace Printer.Main.Views.Template
{
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable needs this factory for cloning; it returns a new, empty proxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return (object)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(nameof(Data), typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
    }
}
