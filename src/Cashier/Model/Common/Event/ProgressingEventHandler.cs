/*
 * Delegate taking one ProgressingEventArgs; IProgressingEventHandler uses it as the type of its
 * ProgressingHandler property.
 */
namespace Cashier.Model.Common.Event
{
    public delegate void ProgressingEventHandler(ProgressingEventArgs args);
}
