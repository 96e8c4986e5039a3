using UnityEngine;

namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Travel constants: the texture offset that shows each face of the dice (RollDiceNum); the
    /// dice texture holds the six faces in a row of tiles a sixth wide.
    /// </summary>
    public class TravelConst
    {
        public static readonly Vector2 V_SIDE_1 = new Vector2(0f, 0f);
        public static readonly Vector2 V_SIDE_2 = new Vector2(1f / 6f, 0f);
        public static readonly Vector2 V_SIDE_3 = new Vector2(2f / 6f, 0f);
        public static readonly Vector2 V_SIDE_4 = new Vector2(3f / 6f, 0f);
        public static readonly Vector2 V_SIDE_5 = new Vector2(4f / 6f, 0f);
        public static readonly Vector2 V_SIDE_6 = new Vector2(5f / 6f, 0f);
    }
}
