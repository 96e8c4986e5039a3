namespace Com.Zalsafen.Game.Tool
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Logic;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Common.Tool;

    /// <summary>
    /// Platform helpers for the screens.
    /// </summary>
    public class PlatTools
    {
        public static void AlertPaySuccess(BaseDto dto)
        {
            AlertPaySuccess(dto, null);
        }

        /// <summary>
        /// A platform reported a payment: the player is told (hint, or the plain pay-success text)
        /// and the server is asked for the paid result (PayLogic.PayOK).
        /// </summary>
        public static void AlertPaySuccess(BaseDto dto, string hint)
        {
            if (CommonUtils.IsEmpty(hint))
            {
                hint = LocalLang.PAY_SUCCESS;
            }
            TipMgr.i.Alert(hint);
            YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().PayOK(dto);
        }

        /// <summary>
        /// The platform login button shows the platform's own sprite ("plat_login_" + plat code).
        /// </summary>
        public static void InitPlatLoginSpr(UIButton btn)
        {
            btn.normalSprite = "plat_login_" + YxPlat.GetPlat();
        }
    }
}
