// Stand-in for sherpa-onnx (package org.k2fsa.sherpa.onnx, offline speech synthesis): only the members this program uses; it has no engine and yields no audio.
namespace SherpaOnnx
{
    /// <summary>Which model to run and how.</summary>
    public class OfflineTtsModelConfig
    {
        public OfflineTtsMatchaModelConfig Matcha { get; set; } = new OfflineTtsMatchaModelConfig();
        public int NumThreads { get; set; } = 1;
        public int Debug { get; set; }
        public string Provider { get; set; } = "cpu";
    }
}
