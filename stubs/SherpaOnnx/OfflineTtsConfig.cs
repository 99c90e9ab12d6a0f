// Stand-in for sherpa-onnx (package org.k2fsa.sherpa.onnx, offline speech synthesis): only the members this program uses; it has no engine and yields no audio.
namespace SherpaOnnx
{
    /// <summary>Settings of an offline text-to-speech engine.</summary>
    public class OfflineTtsConfig
    {
        public OfflineTtsModelConfig Model { get; set; } = new OfflineTtsModelConfig();
        /// <summary>Comma-separated text normalisation rule files.</summary>
        public string RuleFsts { get; set; } = "";
        public int MaxNumSentences { get; set; } = 1;
    }
}
