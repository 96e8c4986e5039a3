/*
 * Base for platforms whose login runs through a native SDK. It reports that the platform handles
 * login itself and forwards login, account switch, logout and exit to native code as JSON calls
 * built from a pooled NativeDto. Subclasses keep the native login result in the protected fields
 * and reuse them when building pay parameters.
 */
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Game.Tool;

using UnityEngine;

namespace Com.Zalsafen.Common.Platform.Impl
{
	public abstract class AbsClientPlatformLogin : AbsClientPlatform
	{
		protected string platId;
		protected string platToken;
		protected string authorCode;

		protected AbsClientPlatformLogin() : base()
		{

		}

		public override bool PlatLogin()
		{
			return true;
		}

		public override void Login()
		{
			var nativeDto = YxPlat.yxClient.GetDto<NativeDto>();
			// Login and SwitchAccount call the same native "login" method, and only loginType
			// tells the two requests apart.
			nativeDto.loginType = NativeConst.LOGIN_TYPE_LOGIN;
			YxPlat.CallNativeJSON("login", nativeDto);
		}

		public override void SwitchAccount()
		{
			var nativeDto = YxPlat.yxClient.GetDto<NativeDto>();
			nativeDto.loginType = NativeConst.LOGIN_TYPE_SWITCH_ACCOUNT;
			YxPlat.CallNativeJSON("login", nativeDto);
		}

		public override void Logout()
		{
			var nativeDto = YxPlat.yxClient.GetDto<NativeDto>();
			YxPlat.CallNativeJSON("logout", nativeDto);
		}

		public override void Exit()
		{
			var nativeDto = YxPlat.yxClient.GetDto<NativeDto>();
			YxPlat.CallNativeJSON("platExit", nativeDto);

		}
	}
}
