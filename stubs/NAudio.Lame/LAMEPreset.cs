// Stand-in for NAudio.Lame: only the members this program calls.
namespace NAudio.Lame
{
    /// <summary>LAME encoder quality presets.</summary>
    public enum LAMEPreset
    {
        STANDARD = 1001
    }
}
