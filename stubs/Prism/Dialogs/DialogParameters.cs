// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using Prism.Common;

namespace Prism.Services.Dialogs
{
    /// <summary>Parameters handed to a dialog and back from it.</summary>
    public interface IDialogParameters
    {
        void Add(string key, object value);

        bool ContainsKey(string key);

        int Count { get; }

        T GetValue<T>(string key);
    }

    public class DialogParameters : ParametersBase, IDialogParameters
    {
        public DialogParameters()
        {
        }

        public DialogParameters(string query)
            : base(query)
        {
        }
    }
}
