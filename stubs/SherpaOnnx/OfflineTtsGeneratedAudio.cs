// Stand-in for sherpa-onnx (package org.k2fsa.sherpa.onnx, offline speech synthesis): only the members this program uses; it has no engine and yields no audio.
namespace SherpaOnnx
{
    /// <summary>Mono float samples produced by a synthesis call.</summary>
    public class OfflineTtsGeneratedAudio
    {
        public OfflineTtsGeneratedAudio(float[] samples, int sampleRate)
        {
            Samples = samples ?? Array.Empty<float>();
            SampleRate = sampleRate;
        }

        public float[] Samples { get; }
        public int SampleRate { get; }
        public int NumSamples => Samples.Length;
    }
}
