/*
 * Describes one key of the on-screen keyboard: its label, command, grid placement and kind. Only
 * IsChecked raises change notifications, so later edits to the other properties do not reach a
 * bound view.
 */
using Prism.Mvvm;
using System.Windows.Input;

namespace Cashier.UIPro.Controls
{
    public class KeyModel : BindableBase
    {
        public string? Content { get; set; }

        public ICommand? KeyCommand { get; set; }

        public int Row { get; set; } = 0;

        public int Column { get; set; } = 0;

        public int ColumnSpan { get; set; } = 1;

        public KeyType KeyType { get; set; }



        private bool isChecked = false;

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                this.SetProperty(ref isChecked, value);
            }
        }

    }
}
