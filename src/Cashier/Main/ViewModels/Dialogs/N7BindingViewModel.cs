/*
 * Lets the user pick a device code for binding and hands it back through a Prism dialog result.
 * When the dialog opens, OnDialogOpened calls GetCodes, which fills Items from the N7 service
 * unless the app channel is M1N. ConfireCommand builds the result: for M1N it uses the typed
 * N7Code, otherwise the chosen SelectedItem. The result goes out under the "result" key and
 * RequestClose closes the dialog with OK. CancelCommand closes it with Cancel and no parameters.
 */
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Cashier.Model.N7HD;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using HandyControl.Controls;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using Toast = Cashier.UIPro.Prompt.Toast;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels.Dialogs
{
    /// <summary>
    /// N7绑定POS机对应码
    /// </summary>
    public class N7BindingViewModel : MiveDorViewModelBase, IDialogAware
    {
        public readonly IN7Service _n7Service;

        private DelegateCommand _confireCommand;
        public DelegateCommand ConfireCommand
        {
            get { return _confireCommand; }
            set
            {
                if (Equals(_confireCommand, value)) return;
                _confireCommand = value;
                OnPropertyChanged(nameof(ConfireCommand));
            }
        }

        private DelegateCommand _cancelCommand;
        public DelegateCommand CancelCommand
        {
            get { return _cancelCommand; }
            set
            {
                if (Equals(_cancelCommand, value)) return;
                _cancelCommand = value;
                OnPropertyChanged(nameof(CancelCommand));
            }
        }
        private string _n7Code = null;
        public string N7Code
        {
            get { return _n7Code; }
            set
            {
                if (string.Equals(_n7Code, value)) return;
                _n7Code = value;
                OnPropertyChanged(nameof(N7Code));
            }
        }

        private List<ShowN7HDCombox> _Items;
        public List<ShowN7HDCombox> Items
        {
            get { return _Items; }
            set
            {
                if (Equals(_Items, value)) return;
                _Items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        private ShowN7HDCombox _selectedItem;
        public ShowN7HDCombox SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(_selectedItem, value)) return;
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public N7BindingViewModel(IN7Service n7Service)
            :base(null)
        {
            _n7Service = n7Service;
            CancelCommand = new DelegateCommand(CancelMethod);
            ConfireCommand = new DelegateCommand(ConfireMethod);
        }

        private void CancelMethod()
        {
            RequestClose(new DialogResult(ButtonResult.Cancel));
        }
        private void ConfireMethod()
        {
            // In the M1N channel no list is loaded, so the result is built from the free-text
            // N7Code. The same string is copied into the MAC, number and model fields, which
            // replaces any earlier SelectedItem.
            if (GlobalData.Instance.CurAppType == AppChannelType.M1N)
            {
                this.SelectedItem = new ShowN7HDCombox()
                {
                    TerminalMac = this.N7Code,
                    TerminalNo = this.N7Code,
                    TerminalModel = this.N7Code
                };
            }
            else
            {
                // In other channels an item must be selected and it must carry a non-empty
                // TerminalMac. Otherwise a toast is shown and the dialog stays open.
                if (this.SelectedItem == null || string.IsNullOrEmpty(SelectedItem.TerminalMac))
                {
                    Toast.Show("请选择设备", IconTypeEnum.Info);
                    return;
                }
            }
          
            // The caller reads the chosen ShowN7HDCombox from the "result" key. The dialog closes
            // with OK only when a handler is subscribed to RequestClose.
            DialogParameters param = new DialogParameters();
            param.Add("result", SelectedItem);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, param));
        }

        /// <summary>
        /// Declared with new, so it hides the base class Title. The fixed text is only seen when
        /// the property is read through this type.
        /// </summary>
        public new string Title { get { return "N7绑定"; } }

        public event Action<IDialogResult> RequestClose;

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {

        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            GetCodes();
        }

        private async void GetCodes()
        {
            // Returns before any service call for M1N, so Items stays at its previous value (null
            // on first open). This matches the free-text entry path in ConfireMethod.
            if (GlobalData.Instance.CurAppType == AppChannelType.M1N) return;
            N7HDResponse n7Hd = await _n7Service.QueryN7HDCode();
            List<ShowN7HDCombox> items = new List<ShowN7HDCombox>();
            // A null records list, or a negative total, leaves the list empty rather than
            // throwing. Each record maps field-for-field into a combo entry.
            if (n7Hd.total >= 0 && n7Hd.records != null)
            {
                foreach (RecordsItem n7 in n7Hd.records)
                {
                    items.Add(new ShowN7HDCombox()
                    {
                        TerminalMac = n7.terminalMac,
                        TerminalModel = n7.terminalModel,
                        TerminalNo = n7.terminalNo
                    });
                }
            }
            // Items is always replaced with a fresh list, even an empty one, so the view is
            // notified and any stale entries are cleared.
            Items = items;
        }
    }
}
