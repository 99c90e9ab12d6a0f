/*
 * Prism pub/sub event whose subscribers receive a single boolean flag as payload.
 */
using Prism.Events;
namespace Member.Share.Event
{
    public class SaveIsOpenVipLoginAndPayEvent : PubSubEvent<bool>
    {

    }
}
