// Stand-in for DirectShowLib (camera capture devices via DirectShow): only the members this program uses; it finds no capture devices.
namespace DirectShowLib
{
    /// <summary>DirectShow device categories.</summary>
    public static class FilterCategory
    {
        /// <summary>CLSID_VideoInputDeviceCategory.</summary>
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }
}
