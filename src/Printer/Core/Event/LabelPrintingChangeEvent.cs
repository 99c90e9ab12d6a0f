/*
 * Declares a Prism pub/sub event whose subscribers receive a single int payload.
 */
using Prism.Events;

namespace Printer.Core.Event
{
    public class LabelPrintingChangeEvent: PubSubEvent<int>
    {
    }
}
