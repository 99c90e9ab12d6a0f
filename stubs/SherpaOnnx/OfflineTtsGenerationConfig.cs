// Stand-in for sherpa-onnx (package org.k2fsa.sherpa.onnx, offline speech synthesis): only the members this program uses; it has no engine and yields no audio.
namespace SherpaOnnx
{
    /// <summary>Settings of one synthesis call.</summary>
    public class OfflineTtsGenerationConfig
    {
        /// <summary>Speaker id.</summary>
        public int Sid { get; set; }
        public float Speed { get; set; } = 1f;
        /// <summary>Scale of the pauses between sentences.</summary>
        public float SilenceScale { get; set; } = 0.2f;
    }
}
