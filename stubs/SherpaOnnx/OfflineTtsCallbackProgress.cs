// Stand-in for sherpa-onnx (package org.k2fsa.sherpa.onnx, offline speech synthesis): only the members this program uses; it has no engine and yields no audio.
namespace SherpaOnnx
{
    /// <summary>Called with each chunk of samples and the progress (0 to 1); return non-zero to go on.</summary>
    public delegate int OfflineTtsCallbackProgress(IntPtr samples, int n, float progress);
}
