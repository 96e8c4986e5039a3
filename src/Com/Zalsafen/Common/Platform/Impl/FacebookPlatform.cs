/*
 * Facebook platform on top of AbstractPlatform: it answers true to PlatLogin and PlatAutoLogin. It
 * keeps static state shared by every instance: an init flag and a pay parameter.
 */
using UnityEngine;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Platform.Impl
{
	public class FacebookPlatform : AbstractPlatform
	{
		/// <summary>
		/// Static, so one flag covers all instances; only OnInitComplete sets it, to true.
		/// </summary>
		private static bool isInit = false;

		public FacebookPlatform () : base ()
		{
	 
		}
		private static NativePayParam payParam = null;


		public override void DoNativeCallback(BaseDto dto)
		{
		}

		public override void Logout()
		{
		}

		public override bool PlatLogin()
		{
			return true;
		}

		public override bool PlatAutoLogin()
		{
			return true;
		}

		public override void Login()
		{
 		} 

		public override void DoPay(NativePayParam param)
		{
		}

		static void OnInitComplete()
		{
			isInit = true;
			Debug.Log("[OnInitComplete]: ");
		}

		static void OnHideUnity( bool isGameShown )
		{
		}
 	}
}
