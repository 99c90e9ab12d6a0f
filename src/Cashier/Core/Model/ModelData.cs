/*
 * The message record sent over SendMessageEvent, where ModuleName lets BaseViewModel skip messages
 * from its own module. Its setters only store values and raise no PropertyChanged.
 */
using Cashier.Core.ViewModel;

namespace Cashier.Core.Model
{
    public class ModelData : BaseNotificationObject
    {
        private string? _moduleName;
        public string? ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        private string? _message;
        public string? Message
        {
            get { return _message; }
            set  { _message = value;  }
        }

        public object? Tag { get; set; }
    }
}
