namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// The status of an achievement's reward (AchievementData.nStatus); 0 while it is not taken.
    /// </summary>
    public enum ENUM_MissionStatus
    {
        E_TAKE_REWARD = 1,
    }
}
