// Stand-in for sherpa-onnx (package org.k2fsa.sherpa.onnx, offline speech synthesis): only the members this program uses; it has no engine and yields no audio.
namespace SherpaOnnx
{
    /// <summary>Files and voice settings of a Matcha model.</summary>
    public class OfflineTtsMatchaModelConfig
    {
        public string AcousticModel { get; set; } = "";
        public string Vocoder { get; set; } = "";
        public string Lexicon { get; set; } = "";
        public string Tokens { get; set; } = "";
        public string DataDir { get; set; } = "";
        public float NoiseScale { get; set; } = 1f;
        public float LengthScale { get; set; } = 1f;
    }
}
