/*
 * Payload-free Prism event; subscribers receive only the notification itself.
 */
using Prism.Events;

namespace Scales.Share.Interface
{
    public class StopScaleEvent : PubSubEvent
    {
    }
}
