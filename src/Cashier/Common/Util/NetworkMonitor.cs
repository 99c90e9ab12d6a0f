/*
 * Wraps the NetworkListManager COM object to query connectivity and to receive change events
 * through a COM connection point. Start must run before events arrive: it finds the connection
 * point for INetworkListManagerEvents, registers the sink and keeps the cookie. Subscribe attaches
 * a handler to the sink and remembers it so UnSubscribe can detach it. Dispose unregisters the
 * sink and releases the COM object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Cashier.Common.Util
{
    internal class NetworkMonitor : IDisposable
    {
        //NetworkListManager 是 COM 对象
        private readonly NetworkListManagerClass _manager = new NetworkListManagerClass();
        private IConnectionPoint _connectionPoint;
        /// <summary>
        /// Registration cookie returned by Advise; Dispose passes it back to Unadvise.
        /// </summary>
        private int _cookie;
        private readonly NetworkEventSink _eventSink;

        public NetworkMonitor()
        {
            _eventSink = new NetworkEventSink();
        }

        public void Start()
        {
            //绑定事件回调
            IConnectionPointContainer cpc = (IConnectionPointContainer)_manager;
            Guid iid = typeof(INetworkListManagerEvents).GUID;
            cpc.FindConnectionPoint(ref iid, out _connectionPoint);
            _connectionPoint.Advise(_eventSink, out _cookie);
        }

        //IsConnected

        public bool IsConnected
        {
            get
            {
                return _manager.IsConnected;
            }
        }

        //IsConnectedToInternet

        public bool IsConnectedToInternet
        {
            get
            {
                return _manager.IsConnectedToInternet;
            }
        }

        public NLM_CONNECTIVITY GetConnectivity()
        {
            return _manager.GetConnectivity();
        }

        //订阅：灵活传入回调方法
        public void Subscribe(Action<NLM_CONNECTIVITY> handler)
        {
            // Only the latest handler is remembered. After two Subscribe calls, UnSubscribe
            // detaches the second handler while the first stays attached to the sink.
            curHandler = handler;
            _eventSink.OnConnectivityChanged += handler;
        }

        Action<NLM_CONNECTIVITY> curHandler;

        public void UnSubscribe()
        {
            if (curHandler != null)
            {
                _eventSink.OnConnectivityChanged -= curHandler;
                curHandler = null;
            }
        }

        //实现 IDisposable 接口
        public void Dispose()
        {
            // The null-conditional covers the case where Start never ran; the COM object is
            // released either way.
            _connectionPoint?.Unadvise(_cookie);
            Marshal.ReleaseComObject(_manager);
        }
    }
}
