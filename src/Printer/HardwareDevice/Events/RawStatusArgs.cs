/*
 * Event arguments that carry a device's raw status values as an object array, returning the same
 * array reference that was passed in.
 */
using System;

namespace Printer.HardwareDevice.Events
{
    public class RawStatusArgs : EventArgs
    {
        private readonly object[] mRawData;

        public RawStatusArgs(object[] rawData)
        {
            mRawData = rawData;
        }

        public object[] RawData
        {
            get { return mRawData; }
        }
    }
}
