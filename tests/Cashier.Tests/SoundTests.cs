/*
 * Writes an empty sample clip into Resources/audio under the run folder, asks
 * SoundUtil.PlayCallNumExample for it by name without the extension, expects true, and deletes the
 * file again.
 */
using Shared.Services.Service.Speech;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Sound: a sample clip under Resources/audio is handed to SoundUtil's playback queue.</summary>
    public class SoundTests
    {
        [Fact]
        public async Task SampleClipThatExistsIsQueued()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "audio");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "SoundTestsSample.mp3");
            File.WriteAllBytes(file, new byte[0]);
            try
            {
                // The clip is zero bytes, so only the true result is checked, not any sound.
                Assert.True(await SoundUtil.PlayCallNumExample("SoundTestsSample", null));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
