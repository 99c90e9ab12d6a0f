/*
 * Process-wide singleton that forwards every call to one static NetworkMonitor. Start creates the
 * monitor if needed and then starts it. Stop detaches the handler, disposes the monitor and clears
 * the field, so a later Start builds a fresh one.
 */
using System;

namespace Cashier.Common.Util
{
    public class NetworkMonitorManger
    {
        private NetworkMonitorManger() { }
        private static readonly NetworkMonitorManger _instance = new NetworkMonitorManger();
        public static NetworkMonitorManger Instance
        {
            get { return _instance; }
        }

        static NetworkMonitor monitor;

        //IsConnected

        public bool IsConnected
        {
            get
            {
                // Precondition for this and the other forwarding members: Start must have run and
                // Stop must not have cleared the monitor. Otherwise the field is null and the read
                // throws NullReferenceException.
                return monitor.IsConnected;
            }
        }

        //IsConnectedToInternet

        public bool IsConnectedToInternet
        {
            get
            {
                return monitor.IsConnectedToInternet;
            }
        }


        public void Start()
        {
            if (monitor == null)
            {
                monitor = new NetworkMonitor();
            }
            monitor.Start();
        }

        public NLM_CONNECTIVITY GetConnectivity()
        {
            return monitor.GetConnectivity();
        }

        public void Subscribe(Action<NLM_CONNECTIVITY> handler)
        {
            monitor.Subscribe(handler);
        }

        public void Stop()
        {
            if (monitor != null)
            {
                monitor.UnSubscribe();
                monitor.Dispose();
                monitor = null;
            }
        }
    }
}
