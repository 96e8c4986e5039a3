namespace Com.Zalsafen.Common.Platform
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.JSON;

    /// <summary>
    /// A publishing platform: its login, exit and pay hooks and its native callbacks.
    /// </summary>
    public interface IPlatform
    {
        void Init(string[] productIds);

        bool PlatLogin();

        bool PlatAutoLogin();

        bool PlatExit();

        bool WebPlat();

        void Login();

        void Logout();

        void Exit();

        void SwitchAccount();

        void DoNativeCallback(JSONObject json);

        void DoProcessServer(BaseDto dto);

        void AddPayParam(JSONObject json);

        void AddServerPayParam(JSONObject json);

        void AddPlatParam(JSONObject json);
    }
}
