namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// The ret_type of a failed reply (BaseDto.retType) where the client tells the cases apart.
    /// </summary>
    public class HttpRetType
    {
        /// <summary>
        /// A birth was asked for a pet that has no partner.
        /// </summary>
        public const int NoLover = 2;
    }
}
