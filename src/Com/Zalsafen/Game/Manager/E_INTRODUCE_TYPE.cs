namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// What the introduction (IntroduceUI, IntroduceMgr) introduces.
    /// </summary>
    public enum E_INTRODUCE_TYPE
    {
        //游戏介绍
        E_GAME,
    }
}
