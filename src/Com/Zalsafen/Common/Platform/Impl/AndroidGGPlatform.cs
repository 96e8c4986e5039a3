/*
 * Handles native pay results for the Google Play platform and builds its pay parameters. It uses
 * no platform login, since PlatLogin returns false. A successful purchase shows the success alert.
 * Any other result sends the purchase signature and signed data to the server through
 * PayLogic.PayGG.
 */
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Data;

using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Common.Platform.Impl
{
	public class AndroidGGPlatform : AbsClientPlatform
	{
		public AndroidGGPlatform()
			: base()
		{
		}

		public override void DoNativeCallback(BaseDto dto)
		{
			DebugTool.Log("=====================================java回调：", dto.resposeJSON.RecdDataJosn);

			var json = dto.resposeJSON;
			var method = json.GetRecd<string>("method");
			// Callbacks whose method is not "pay" are ignored.
			if (method == "pay")
			{
				string pay_success = json.GetRecd<string>("pay_success");
				if (pay_success == "true")
				{
					DebugTool.LogError("=========================================谷歌支付成功");

					NativeDto d = YxPlat.yxClient.GetDto<NativeDto>();
					d.resposeJSON = json;
					PlatTools.AlertPaySuccess(d);
				}
				else
				{
					DebugTool.LogError("=========================================谷歌支付失败");
					PayDto payDto = YxPlat.yxClient.GetDto<PayDto>();
					// reqType "2" is sent together with the purchase signature and signed data,
					// which are copied straight from the native reply.
					payDto.reqType = "2";
					payDto.signature = json.GetRecd<string>("signature");
					payDto.signedData = json.GetRecd<string>("signed_data");
					PayLogic logic = GameBridge.yxClient.logicMgr.GetLogic<PayLogic>();
					logic.PayGG(payDto);
				}
			}
		}

		public override JSONObject GetPayParams(NativePayParam param)
		{
			JSONObject json = new JSONObject();
			json.Add("item_id", param.itemId);
			json.Add("price", param.itemPrice);
			json.Add("user_id", param.userid);
			json.Add("product_id", param.productId);
			return json;
		}

		public override bool PlatLogin()
		{
			// False means the platform does not run its own SDK login.
			return false;
		}
	}
}
