/*
 * A disposable camera that can be started and stopped and delivers frames as Bitmap through
 * NewFrameReceived.
 */
using System;

namespace MiveDor.Cashier.Interfaces
{
    using System.Drawing;
    public interface ICameraService : IDisposable
    {
        void Start();
        void Stop();
        bool IsRunning { get; }

        event EventHandler<Bitmap> NewFrameReceived;
    }

}
