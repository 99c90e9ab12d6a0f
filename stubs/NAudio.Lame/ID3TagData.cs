// Stand-in for NAudio.Lame: only the members this program calls.
namespace NAudio.Lame
{
    /// <summary>ID3 tag values for an MP3 file; the program passes none.</summary>
    public class ID3TagData
    {
    }
}
