/*
 * Integrates the MyCard Android payment SDK. DoPay asks the server for an order. The server reply
 * with cmd "13" supplies AuthCode and FacTradeSeq, and StartPay then starts the SDK payment on the
 * main thread. The SDK's JSON result arrives in PayCompleted. When that result reports success,
 * TradeQuery sends the stored FacTradeSeq to the server, and the server reply with cmd "14" is
 * passed to PayLogic.PayOK on the main thread.
 */
using System;
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Common.Logic;
using Newtonsoft.Json;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The JSON result that PayCompleted deserializes, with every field kept as a string.
/// </summary>
public class SDKResult
{
	public string ReturnCode
	{ get; set; }
	public string ReturnMsg
	{ get; set; }
	public string PayResult
	{ get; set; }
	public string FacTradeSeq
	{ get; set; }
	public string PaymentType
	{ get; set; }
	public string Amount
	{ get; set; }
	public string Currency
	{ get; set; }
	public string MyCardTradeNo
	{ get; set; }
	public string MyCardType
	{ get; set; }
	public string PromoCode
	{ get; set; }
	public string SerialId
	{ get; set; }

}

class AndriodMyCardPlatform : AbsClientPlatform
{
	/// <summary>
	/// The Java SDK class, reached through static calls only.
	/// </summary>
	private AndroidJavaClass MyCardSDK;
	/// <summary>
	/// Passed to the SDK's SetIsTestServer, and set to "false" again in the constructor.
	/// </summary>
	private string SandBoxMode = "false";
	private string AuthCode;
	/// <summary>
	/// Saved from the order reply and used later by TradeQuery as the order id.
	/// </summary>
	private string FacTradeSeq;
	private SDKResult sdkOBJ;

	public AndriodMyCardPlatform()
	{
		MyCardSDK = new AndroidJavaClass("tw.com.mycard.paymentsdk.unity.MyCardSDK");
		SandBoxMode = "false";
	}

	public override void DoPay(NativePayParam param)
	{
		var payDto = GameTool.GetDto<PayDto>();
		payDto.itemId = param.itemId;
		YxPlat.yxClient.GetLogic<PayLogic>().PayMyCardGenOrder(payDto);
	}

	public override void DoProcessServer(BaseDto dto)
	{
		base.DoProcessServer(dto);
		switch (dto.cmd)
		{
			case "13":
				Hashtable payTable = dto.GetRecd<Hashtable>("pay_data");
				DebugTool.LogError("[AndriodMyCardPlatform.DoProcessServer] payTable == null : ", payTable == null);
				AuthCode = CommonUtils.GetVal<string>(payTable, "AuthCode");
				FacTradeSeq = CommonUtils.GetVal<string>(payTable, "FacTradeSeq");

				DebugTool.LogError("[AndriodMyCardPlatform.DoProcessServer] SandBoxMode : ", SandBoxMode);

				// StartPay reads index 0 as the test-server flag and index 1 as the auth code.
				dto.param = new object[] { SandBoxMode, AuthCode };
				GameBridge.yxClient.DispatchToMainThread(StartPay, dto);
				break;
			case "14":
				GameBridge.yxClient.DispatchToMainThread(GameBridge.yxClient.GetLogic<PayLogic>().PayOK, dto);
				break;
		}
	}

	void StartPay(BaseDto param)
	{
		// Expects the dispatched dto to be a PayDto that carries the two-element param array built
		// in DoProcessServer.
		PayDto payDto = param as PayDto;
		MyCardSDK.CallStatic("SetIsTestServer", payDto.param[0]);
		MyCardSDK.CallStatic("StartPayment", "Global", payDto.param[1]);
	}

	/// <summary>
	/// Needs an earlier cmd "13" reply, since that reply sets FacTradeSeq.
	/// </summary>
	void TradeQuery()
	{
		var payDto = GameTool.GetDto<PayDto>();
		payDto.orderId = FacTradeSeq;
		YxPlat.yxClient.GetLogic<PayLogic>().PayMyCardPayOK(payDto);
	}

	public void PayCompleted(string result)
	{
		DebugTool.Log("[MyCard.PayCompleted]");
		sdkOBJ = JsonConvert.DeserializeObject<SDKResult>(result);
		// Success requires both ReturnCode "1" and PayResult "3"; any other pair shows the SDK's
		// URL-decoded message instead.
		if (sdkOBJ.ReturnCode.Equals("1") && sdkOBJ.PayResult.Equals("3"))
		{
			TradeQuery();
			TipMgr.i.Alert(LocalLang.PAY_SUCCESS);
		}
		else
		{
			TipMgr.i.Alert(CommonUtils.URLDecode(sdkOBJ.ReturnMsg));
		}
	}

	public void PayCancel(string result)
	{
		// A cancelled payment is only logged, and the server is not told.
		DebugTool.Log("[MyCard.PayCancel]");
	}
}
