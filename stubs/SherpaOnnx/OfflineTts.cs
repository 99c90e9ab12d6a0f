// Stand-in for sherpa-onnx (package org.k2fsa.sherpa.onnx, offline speech synthesis): only the members this program uses; it has no engine and yields no audio.
namespace SherpaOnnx
{
    /// <summary>An offline text-to-speech engine. This build carries no speech engine, so every call yields empty audio.</summary>
    public class OfflineTts : IDisposable
    {
        public OfflineTts(OfflineTtsConfig config)
        {
            ArgumentNullException.ThrowIfNull(config);
        }

        /// <summary>Synthesises <paramref name="text"/>: here no samples at sample rate 0, which callers treat as nothing generated.</summary>
        public OfflineTtsGeneratedAudio GenerateWithConfig(string text, OfflineTtsGenerationConfig config, OfflineTtsCallbackProgress callback)
        {
            return new OfflineTtsGeneratedAudio(Array.Empty<float>(), 0);
        }

        public void Dispose()
        {
        }
    }
}
