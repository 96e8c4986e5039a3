/*
 * Base for the web platforms: it reports itself as a web platform, answers false to PlatLogin, and
 * starts login by sending a native "login" call.
 */
using UnityEngine;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;

namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// AbsWebPlatform. 
    /// 所有网页版平台的基类.
    /// </summary>
    public abstract class AbsWebPlatform : AbstractPlatform
    {
        protected AbsWebPlatform()
            : base()
        {
        }

        /// <summary>
        /// Returns false for every web platform unless a subclass overrides it.
        /// </summary>
        public override bool PlatLogin()
        {
            return false;
        }

        public override bool WebPlat()
        {
            return true ;
        }

        /// <summary>
        /// 登陆
        /// </summary>
        public override void Login()
        {
            NativeDto nativeDto = GameTool.GetDto<NativeDto>();
            // Marks the request as a normal login before it is sent through the native JSON
            // bridge.
            nativeDto.loginType = NativeConst.LOGIN_TYPE_LOGIN;
            YxPlat.CallNativeJSON("login", nativeDto);
        }
    }
}   
