/*
 * Prism pub-sub event whose payload is a value tuple of one int and two strings, aliased as
 * Tuple_Int_String.
 */
using Cashier.Common.Model;
using Prism.Events;
using System;
using Tuple_Int_String = System.ValueTuple<int, string,string>;

namespace Order.Core.Event
{
    public class SwitchOrderEvent : PubSubEvent<Tuple_Int_String>
    {
    }
}
