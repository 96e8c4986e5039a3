/*
 * Handles native callbacks for the MIUI login platform. A "login" reply stores plat_id and token
 * and passes them on as user name and password through the login event. A successful "pay" shows
 * the success alert. The pay parameters include the stored token and plat_id but no item
 * description or product_id.
 */
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;

using Com.Zalsafen.Game.Tool;

using UnityEngine;

using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Common.Platform.Impl
{
	public class AndroidMiuiPlatform : AbsClientPlatformLogin
	{
		public AndroidMiuiPlatform()
			: base()
		{

		}

		public override void DoNativeCallback(BaseDto dto)
		{
			var json = dto.resposeJSON;
			DebugTool.LogError("=====================================java回调：" + dto.resposeJSON.RecdDataJosn);
			var method = json.GetRecd<string>("method");
			switch (method)
			{
				case "login":
					platToken = json.GetRecd<string>("token");
					platId = json.GetRecd<string>("plat_id");
					// Added to the received JSON so the login event carries the credentials to its
					// listeners.
					json.AddRecv("user_name", platId);
					json.AddRecv("pwd", platToken);
					GameBridge.yxClient.DispatchEvent(YxEventType.NATIVE_LOGIN_CALLBACK, dto);
					break;
				case "pay":
					var status = json.GetRecd<string>("pay_success");
					// Any pay_success value other than "true" is ignored.
					if (status == "true")
					{
						var nativeDto = YxPlat.yxClient.GetDto<NativeDto>();
						nativeDto.resposeJSON = json;
						PlatTools.AlertPaySuccess(nativeDto);
					}
					else
					{
					}
					break;
			}
		}

		/// <summary>
		/// Depends on an earlier "login" callback having filled platToken and platId.
		/// </summary>
		public override JSONObject GetPayParams(NativePayParam param)
		{
			JSONObject json = new JSONObject();
			json.Add("token", platToken);
			json.Add("plat_id", platId);
			json.Add("user_name", param.userName);
			json.Add("item_id", param.itemId);
			json.Add("item_name", param.itemName);
			json.Add("price", param.itemPrice);
			json.Add("user_id", param.userid);
			return json;
		}

	}
}
