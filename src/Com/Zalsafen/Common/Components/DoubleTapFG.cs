using System;
using UnityEngine;

namespace Com.Zalsafen.Common.Components
{
    /// <summary>
    /// The double tap gesture: preClickItemTime is when a tap last landed on an item (a pick-up),
    /// so that a double tap can tell the tap was the item's.
    /// </summary>
    public class DoubleTapFG : MonoBehaviour
    {
        public static DateTime preClickItemTime = DateTime.MinValue;
    }
}
