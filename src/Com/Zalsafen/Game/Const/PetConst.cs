namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Pet care constants.
    /// </summary>
    public class PetConst
    {
        /// <summary>
        /// The emotion a second of touching adds.
        /// </summary>
        public const int EMOTION_ADD_SPEED = 2;
    }
}
