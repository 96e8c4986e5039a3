/*
 * iOS platform: DoPay sends a native "pay" request with pay type "3" and the product id. The
 * native reply comes back to PayCallback, which passes its "content" string to PayLogic, first
 * through AddContentIPhone and then through PayIPhone.
 */
using UnityEngine;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Platform.Impl.IOS
{
	public class IOSPlatform : AbstractPlatform
	{
		 
 
 		public IOSPlatform () : base ()
		{
			  
		}
 
		public static void Init(string appId, string[] productIds)
		{
		}


		//===================================================以下为回调函数定义==========================================

 		private static void onRestoreTransactionFailed ()
		{
		}


		public override void DoPay (NativePayParam param)
		{
 
			NativeDto nativeDto = YxPlat.yxClient.dtoMgr.GetDto<NativeDto>();
			nativeDto.payType = "3";
			nativeDto.productId = param.productId;
			// The native layer's reply is delivered to PayCallback through this callback.
			nativeDto.uiCallback = PayCallback;
			
			YxPlat.CallNativeJSON("pay", nativeDto);
			
		}

		private void PayCallback(BaseDto dto)
		{
			string content = dto.resposeJSON.GetRecd<string> ("content");

			PayDto payDto = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();
			payDto.content = content;
 
			// AddContentIPhone is given the content before PayIPhone sends the PayDto carrying the
			// same value.
			YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().AddContentIPhone(content);
			YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().PayIPhone(payDto);
		}

	}
}
