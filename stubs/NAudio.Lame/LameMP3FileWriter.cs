// Stand-in for NAudio.Lame: no registry serves an MP3 encoder, so this writer refuses to encode
// (NotSupportedException); the caller catches and logs it.
using NAudio.Wave;

namespace NAudio.Lame
{
    /// <summary>Writes PCM as MP3 to a stream; this stand-in has no LAME encoder.</summary>
    public class LameMP3FileWriter : IDisposable
    {
        public LameMP3FileWriter(Stream outStream, WaveFormat format, LAMEPreset quality, ID3TagData id3 = null)
        {
            throw new NotSupportedException("MP3 encoding (LAME) is not available in this build.");
        }

        public void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        public void Flush() => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }
}
