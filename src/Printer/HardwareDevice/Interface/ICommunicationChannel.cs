/*
 * Disposable connection channel. It offers async init and connect, command setup, closing, and
 * async sends of a byte array, with or without an explicit length.
 */
using System;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Interface
{
    public interface ICommunicationChannel : IDisposable
    {
        bool IsConnected { get; }

        Task Init();

        Task<bool> ConnectAsync();

        void InitCmd();

        void CloseConnect();

        Task<bool> SendAsync(byte[] data);

        Task<bool> SendAsync(byte[] data, int len);
    }
}
