namespace Com.Zalsafen.Common.Dto.Impl
{
    /// <summary>
    /// How SmartDto's room is entered.
    /// </summary>
    public enum JoinRoomType
    {
    }
}
