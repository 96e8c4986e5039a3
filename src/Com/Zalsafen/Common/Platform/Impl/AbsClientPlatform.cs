/*
 * Client-side platform adapter. DoPay keeps the pay parameters and sends a "pay" request with pay
 * type "8" through YxPlat. AddPayParam later copies the fields that GetPayParams builds from those
 * kept parameters into a given JSON object. DoPay must therefore run before AddPayParam, because
 * GetPayParams reads payParam without a null check.
 */
using UnityEngine;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Platform.Impl
{
	/// <summary>
	/// 对应流程5：脱离服务器, 付费方式是：
	/// 1. 各个平台提供的支付, 目前国内是：Android(第三方渠道MM, 买电话卡, 支付宝, 支付宝-MM, 微信),
	/// iOS(第三方渠道MM, 买电话卡, 支付宝, 支付宝-MM, 微信);
	/// 2. 个人发行
	/// </summary>
	public abstract class AbsClientPlatform : AbstractPlatform
	{
		protected NativePayParam payParam;

		public override bool PlatLogin()
		{
			return false;
		}

		public virtual JSONObject GetPayParams(NativePayParam param)
		{
			JSONObject json = new JSONObject();
			json.Add ("item_id", param.itemId);
			// Item id, name, price, product id and user id are always added; description, user
			// name, plat id and plat token are added only when non-empty.
			if (!CommonUtils.IsEmpty(param.itemDesc))
			{
				json.Add ("item_des", param.itemDesc);
			}
			json.Add ("item_name", param.itemName);
			json.Add ("price", param.itemPrice);
			json.Add ("product_id", param.productId);
			json.Add ("user_id", param.userid);
			if (!CommonUtils.IsEmpty(param.userName))
			{
				json.Add ("user_name", param.userName);
			}
			if (!CommonUtils.IsEmpty(param.platId))
			{
				json.Add ("plat_id", param.platId);
			}
			if (!CommonUtils.IsEmpty(param.platToken))
			{
				json.Add ("plat_token", param.platToken);
			}
			return json;
		}

		public override void DoPay(NativePayParam param)
		{
			this.payParam = param;
			NativeDto dto = YxPlat.yxClient.dtoMgr.GetDto<NativeDto> ();
			dto.payType = "8";
			YxPlat.CallNativeJSON ("pay", dto);
		}

		public override void AddPayParam (JSONObject json)
		{
			if (json == null)
			{
				return;
			}
			JSONObject payParams = GetPayParams (payParam);
			if (payParams == null)
			{
				return;
			}
			foreach (var k in payParams.SendData.Keys)
			{
				json.Add (k, payParams.SendData [k]);
			}
		}
	}
}
