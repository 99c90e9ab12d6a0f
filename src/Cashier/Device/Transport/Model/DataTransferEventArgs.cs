/*
 * Declares the delegate type behind IDataTransport.OnDataReceived notifications.
 */
namespace Cashier.Device.Transport.Model;

public delegate void DataReceivedEventHandler(object sender, PortDataReceivedEventArgs eventArgs);
