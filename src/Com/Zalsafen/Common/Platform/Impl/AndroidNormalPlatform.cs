/*
 * Runs a multi-channel payment flow on the default Android platform. DoPay stores the request and
 * asks native code to show a "payChoose" dialog, whose answer reaches ChooseCallback as a numeric
 * choice. Some channels go straight to native "pay" with a product code cut from an
 * underscore-separated productId. WeiXin and the channel handled by PayYL first create an order on
 * the server, then pass its data to native "pay" through the callback chain below. payType tells
 * native code which channel to use.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Common.Platform.Impl
{
	public class AndroidNormalPlatform : AbsClientPlatform
	{
		/// <summary>
		/// When true, cases 4 and 5 use fixed product codes chosen by itemId instead of parsing
		/// productId.
		/// </summary>
		private bool BEFORE_RELEASE = false;

		public AndroidNormalPlatform()
		{

		}

		public override bool PlatLogin()
		{
			return false;
		}

		public override void DoPay(NativePayParam param)
		{
			DebugTool.LogError("[AndroidNormalPlatform.DoPay]");
			payParam = param;
			var nativeDto = YxPlat.yxClient.dtoMgr.GetDto<NativeDto>();
			nativeDto.userId = CommonUtils.ParseInt(param.userid);
			nativeDto.itemId = param.itemId;
			nativeDto.itemName = param.itemName;
			nativeDto.itemDes = param.itemDesc;
			nativeDto.price = param.itemPrice;
			nativeDto.productId = param.productId;
			// Native code answers the choice dialog through this callback, not through
			// DoNativeCallback.
			nativeDto.uiCallback = ChooseCallback;
			YxPlat.CallNativeJSON("payChoose", nativeDto);
		}

		void ChooseCallback(BaseDto dto)
		{
			var itemId = dto.resposeJSON.GetRecd<string>("item_id");
			var choose = dto.resposeJSON.GetRecd<int>("choose");
			DebugTool.LogError("[AndroidNormalPlatform.ChooseCallback] choose pay : " + choose + ", itemId:" + itemId +
				", choose:" + choose + ", dto.resposeJSON:"+dto.resposeJSON.RecdDataJosn);

			// Example for productId "p0_p1_p2_p3_p4_p5": case 0 uses "p0", case 4 uses "p4" and
			// case 5 uses "p5".
			switch (choose)
			{
				case 0:
					var nativeDto = dto.ParseDto<NativeDto>();
					try
					{
						// Split always yields index 0, so this catch is reached only when
						// productId is null.
						nativeDto.productId = nativeDto.productId.Split('_')[0];
					}
					catch (Exception)
					{
						nativeDto.productId = "0";
					}
					if (payParam != null)
					{
						// The saved request gets the same chosen product code.
						payParam.productId = nativeDto.productId;
					}
					nativeDto.payType = "1";
					YxPlat.CallNativeJSON("pay", nativeDto);
					break;

				case 1:
					//微信支付
					var payDto1 = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();
					// Asks the server for an order; WeiXinGenOrderCallback then passes the reply
					// to native pay.
					payDto1.cmd = "11";
					payDto1.itemId = itemId;
					payDto1.uiCallback = WeiXinGenOrderCallback;
					YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().PayWeiXin(payDto1);
					break;
				case 2:
					//易联
					var payDto2 = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();
					// reqType "1" asks the server for an order. YLNativePayCallback later sends
					// reqType "2" with the same cmd "5".
					payDto2.cmd = "5";
					payDto2.reqType = "1";
					payDto2.itemId = itemId;
					payDto2.uiCallback = YLGenOrderCallback;
					YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().PayYL(payDto2);
					break;
				case 3:
					TipMgr.i.Alert(LocalLang.NOT_ALLLOW_SMS_YIDONG_PAY);
					break;
				case 4:
					if (!BaseData.IsTelecomOpen)
					{
						TipMgr.i.Alert(LocalLang.NOT_ALLLOW_SMS_DIANXIN_PAY);
						break;
					}
					// nativeDto is declared in case 0 and reassigned here, so cases 4 and 5 reuse
					// that variable.
					nativeDto = dto.ParseDto<NativeDto>();
					if (BEFORE_RELEASE)
					{
						if (nativeDto.itemId == "70100101")
						{
							nativeDto.productId = "90002146";
						}
						else
						{
							nativeDto.productId = "0";
						}
					}
					else
					{
						try
						{
							// A productId with fewer than five segments throws here and falls back
							// to "0", which the check below turns into the "not allowed" alert.
							nativeDto.productId = nativeDto.productId.Split('_')[4];
						}
						catch (Exception)
						{
							nativeDto.productId = "0";
						}
					}

					// Empty or "0" means no code exists for this channel, so the payment stops and
					// the user is alerted.
					if (CommonUtils.IsEmpty(nativeDto.productId) || nativeDto.productId == "0")
					{
						TipMgr.i.Alert(LocalLang.NOT_ALLLOW_SMS_DIANXIN_PAY);
						break;
					}
					if (payParam != null)
					{
						payParam.productId = nativeDto.productId;
					}
					nativeDto.payType = "11";
					YxPlat.CallNativeJSON("pay", nativeDto);
					break;
				case 5:
					//短信支付联通
					if (!BaseData.IsUnicomOpen)
					{
						TipMgr.i.Alert(LocalLang.NOT_ALLLOW_SMS_UNICOM);
						break;
					}
					nativeDto = dto.ParseDto<NativeDto>();
					if (BEFORE_RELEASE)
					{
						if (nativeDto.itemId == "70100101")
						{
							nativeDto.productId = "6261";
						}
						else if (nativeDto.itemId == "70100102")
						{
							nativeDto.productId = "6262";
						}
						else
						{
							nativeDto.productId = "0";
						}
					}
					else
					{
						try
						{
							// A productId with fewer than six segments throws here; the fallback
							// "0" triggers the alert below.
							nativeDto.productId = nativeDto.productId.Split('_')[5];
						}
						catch (Exception)
						{
							nativeDto.productId = "0";
						}
					}

					if (CommonUtils.IsEmpty(nativeDto.productId) || nativeDto.productId == "0")
					{
						TipMgr.i.Alert(LocalLang.NOT_ALLLOW_SMS_UNICOM);
						break;
					}
					if (payParam != null)
					{
						payParam.productId = nativeDto.productId;
					}
					nativeDto.payType = "12";
					YxPlat.CallNativeJSON("pay", nativeDto);
					break;
			}
		}
		void AliPaySuccess(BaseDto dto)
		{
			PlatTools.AlertPaySuccess(dto);
		}

		/// <summary>
		/// Native code receives nothing here. The server's paymentURL is decoded and opened in a
		/// browser on the main thread, because Unity's Application API runs there. An empty URL
		/// stops the flow.
		/// </summary>
		void UnicomGenOrderCallback(BaseDto dto)
		{
			var url = dto.GetRecd<string>("paymentURL");
			DebugTool.LogError("===========================UnicomGenOrderCallback:" + url);
			if (CommonUtils.IsEmpty(url))
			{
				return;
			}
			YxPlat.yxClient.DispatchToMainThread((object param) =>
			{
				Application.OpenURL(CommonUtils.URLDecode(url));
			}, null);
		}

		void WeiXinGenOrderCallback(BaseDto dto)
		{
			DebugTool.LogError("===========================WeiXinGenOrderCallback:" + dto.resposeJSON);
			if (dto.IsSuccess)
			{
				// Server time in whole seconds since 1970-1-1, as text; for example, a server time
				// of 1970-1-2 00:00 gives "86400".
				var orderTime = ((int)(BaseData.nowServerDateTime - DateTime.Parse("1970-1-1")).TotalSeconds).ToString();
				var payTable = dto.resposeJSON.GetRecd<Hashtable>("pay_data");
				// A successful reply without pay_data ends the flow with no native call.
				if (payTable != null)
				{
					var orderId = CommonUtils.GetVal<string>(payTable, "prepay_id");
					var data = CommonUtils.GetVal<string>(payTable, "nonce_str");
					var key = CommonUtils.GetVal<string>(payTable, "key");
					// The key arrives Base64-encoded and is decoded before it is handed to native
					// code.
					key = CommonUtils.Base64Decode(key);
					var sign = CommonUtils.GetVal<string>(payTable, "sign");

					var nativeDto = YxPlat.yxClient.dtoMgr.GetDto<NativeDto>();
					nativeDto.payType = "13";
					nativeDto.orderId = orderId;
					nativeDto.orderTime = orderTime;
					nativeDto.data = data;
					nativeDto.key = key;
					nativeDto.sign = sign;
					YxPlat.CallNativeJSON("pay", nativeDto);
				}
			}
		}

		void YLGenOrderCallback(BaseDto dto)
		{
			var lanuchData = dto.resposeJSON.GetRecd<string>("yl_lanch_data");
			var orderId = dto.resposeJSON.GetRecd<string>("yl_order_id");
			var orderTime = dto.resposeJSON.GetRecd<string>("yl_order_time");
			var nativeDto = YxPlat.yxClient.dtoMgr.GetDto<NativeDto>();
			nativeDto.payType = "4";
			nativeDto.orderId = orderId;
			nativeDto.orderTime = orderTime;
			// The server's launch data is URL-decoded before it is passed to native code, and the
			// native result comes back through YLNativePayCallback.
			nativeDto.data = CommonUtils.URLDecode(lanuchData);
			nativeDto.uiCallback = YLNativePayCallback;
			YxPlat.CallNativeJSON("pay", nativeDto);
		}

		void YLNativePayCallback(BaseDto dto)
		{
			// Reads "param" from the sent side of the JSON, not the received side, and forwards it
			// to the server as the reqType "2" content.
			var content = dto.resposeJSON.GetSend<string>("param");
			var payDto = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();
			payDto.cmd = "5";
			payDto.reqType = "2";
			payDto.content = content;
			YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().PayYL(payDto);
		}
	}
}
