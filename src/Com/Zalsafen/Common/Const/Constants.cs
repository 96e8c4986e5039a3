using UnityEngine;

namespace Com.Zalsafen.Common.Const
{
    /// <summary>
    /// The screen's size and its scale to the 1024x768 the screens are laid out for.
    /// </summary>
    public class Constants
    {
        public static float screenWidth
        {
            get { return Screen.width; }
        }

        /// <summary>
        /// Screen pixels a layout unit across.
        /// </summary>
        public static float hPer
        {
            get { return Screen.width / 1024f; }
        }

        /// <summary>
        /// Screen pixels a layout unit up.
        /// </summary>
        public static float vPer
        {
            get { return Screen.height / 768f; }
        }
    }
}
