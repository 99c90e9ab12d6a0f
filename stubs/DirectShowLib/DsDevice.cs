// Stand-in for DirectShowLib (camera capture devices via DirectShow): only the members this program uses; it finds no capture devices.
namespace DirectShowLib
{
    /// <summary>A DirectShow device. This build has no DirectShow, so no category holds any device.</summary>
    public class DsDevice
    {
        /// <summary>The devices of a category: always none here.</summary>
        public static DsDevice[] GetDevicesOfCat(Guid filterCategory)
        {
            return Array.Empty<DsDevice>();
        }
    }
}
