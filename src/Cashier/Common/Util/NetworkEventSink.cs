/*
 * Receives connectivity-change callbacks from the network list COM events interface, writes the
 * new state to the console and forwards it to subscribers.
 */
using System;
using Console = System.Console;

namespace Cashier.Common.Util
{
    //事件定义，实现 INetworkListManagerEvents
    internal class NetworkEventSink : INetworkListManagerEvents
    {
        public event Action<NLM_CONNECTIVITY> OnConnectivityChanged;

        public void ConnectivityChanged(NLM_CONNECTIVITY newConnectivity)
        {
            Console.WriteLine("NLM_CONNECTIVITY:" + newConnectivity.ToString());

            // With no subscriber attached, the change is only written to the console.
            OnConnectivityChanged?.Invoke(newConnectivity);
        }
    }
}
