/*
 * Backs a Prism dialog for picking a date range. OnDialogOpened reads "start" and "end" strings
 * and the isFristTextBlock flag from the dialog parameters, and parses the two strings into Start
 * and End. The confirm command closes with OK and hands back its command parameter under the key
 * "result". The close command closes with Cancel and no parameters.
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using PropertyChanged;
using System;
using System.Globalization;

namespace Product.Stock.ViewModels.Bullet
{
    /// <summary>
    /// 选择时间段视模型
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class SelectDateTimeViewModel : IDialogAware
    {
        public string Title => string.Empty;
        public event Action<IDialogResult> RequestClose;


        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool IsFristTextBlock { get; set; }

        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand<object> ConfireCommand { get; set; }
        public SelectDateTimeViewModel()
        {
            CloseCommand = new DelegateCommand(CloseMethod);
            ConfireCommand = new DelegateCommand<object>(ConfireMethod);
        }
        /// <summary>
        /// The returned value is not read from Start or End. It is whatever object the view passes
        /// as the command parameter, and it may be null.
        /// </summary>
        private void ConfireMethod(object parameter)
        {
            DialogParameters dialogParameters = new DialogParameters();
            dialogParameters.Add("result", parameter);
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, dialogParameters));
        }

        private void CloseMethod()
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {

        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            var start = parameters.GetValue<string>("start");
            var end = parameters.GetValue<string>("end");
            var isFristTextBlock = parameters.GetValue<bool>("isFristTextBlock");
            Start = ConvertDateTime(start);
            End = ConvertDateTime(end);
            IsFristTextBlock = isFristTextBlock;
        }

        /// <summary>
        /// The input must match yyyy-MM-dd exactly, or ParseExact throws FormatException. A null or
        /// empty value becomes today's date, formatted and reparsed, so the time of day drops to
        /// midnight.
        /// </summary>
        private DateTime ConvertDateTime(string value)
        {
            var format = "yyyy-MM-dd";
            if (string.IsNullOrEmpty(value))
            {
                value = DateTime.Now.ToString(format);
            }
            return DateTime.ParseExact(value, format, CultureInfo.InvariantCulture);
        }

    }
}
