using System;
using UnityEngine;

namespace Com.Zalsafen.Game.Tool
{
    /// <summary>
    /// Unity's layers by name (the project's layer list): the engine's own, then the game's, each
    /// drawn or hit-tested by the cameras and rays that use it.
    /// </summary>
    public class LayerTool
    {
        private static readonly string[] layerNames =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "BottomLayer", "FullScreenLayer", "MiddleLayer", "TopLayer", "Obstacle"
        };

        /// <summary>
        /// The layer of that name, -1 when there is none.
        /// </summary>
        public static int GetLayerId(string name)
        {
            return Array.IndexOf(layerNames, name);
        }

        /// <summary>
        /// Puts the object and all below it on the layer of that name.
        /// </summary>
        public static void SetLayer(GameObject go, string name)
        {
            int layer = GetLayerId(name);
            foreach (Transform tf in go.GetComponentsInChildren<Transform>(true))
            {
                tf.gameObject.layer = layer;
            }
        }
    }
}
