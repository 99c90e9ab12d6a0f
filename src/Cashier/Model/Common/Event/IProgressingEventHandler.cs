/*
 * Contract for progress reporting: a settable ProgressingHandler delegate plus methods that report
 * a state text, or a state with a progress number and an optional success flag.
 */
namespace Cashier.Model.Common.Event
{
    public interface IProgressingEventHandler
    {
        ProgressingEventHandler ProgressingHandler { get; set; }

        void NotifyState(string state);

        void NotifyStateAndProgresss(string state, int progress, bool isCompletedSuccess = false);
    }
}
