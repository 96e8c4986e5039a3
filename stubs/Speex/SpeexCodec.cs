// Stand-in for the Speex voice codec the game's recorder compresses with (no package serves it):
// it packs each sample as a 16-bit PCM value instead of a Speex frame.
using System;

namespace Speex
{
    public static class SpeexCodec
    {
        /// <summary>Encodes chunkCount equal chunks of samples; oneLen is the byte length of one chunk.</summary>
        public static byte[] Encode(float[] samples, int chunkCount, out int oneLen)
        {
            byte[] bytes = new byte[samples.Length * 2];
            for (int i = 0; i < samples.Length; i++)
            {
                short v = (short)(Math.Max(-1f, Math.Min(1f, samples[i])) * short.MaxValue);
                bytes[i * 2] = (byte)v;
                bytes[i * 2 + 1] = (byte)(v >> 8);
            }
            oneLen = chunkCount > 0 ? bytes.Length / chunkCount : bytes.Length;
            return bytes;
        }
    }
}
