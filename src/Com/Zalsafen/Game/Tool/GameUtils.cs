using UnityEngine;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Tool
{
    public class GameUtils
    {
        /// <summary>
        /// Screen point of a world position, seen by the active scene camera.
        /// </summary>
        public static Vector3 WorldToScreenPoint(Vector3 pos)
        {
            return GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(pos);
        }

        /// <summary>
        /// The object itself or its nearest parent with the tag, or null.
        /// </summary>
        public static GameObject FindParentByTag(GameObject obj, string tag)
        {
            Transform t = obj.transform;
            while (t != null && !t.CompareTag(tag))
            {
                t = t.parent;
            }
            return t == null ? null : t.gameObject;
        }

        /// <summary>
        /// Compresses recorded voice chunks; oneLen is the compressed length of one chunk.
        /// </summary>
        public static byte[] SpeexCompress(float[] data, int cnt, out int oneLen)
        {
            return Speex.SpeexCodec.Encode(data, cnt, out oneLen);
        }
    }
}
