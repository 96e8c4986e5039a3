/*
 * Holds the shop listing for one item on top of BaseItem: sale window, stock, per-VIP purchase
 * caps, currency and price. Static tables map VIP, extreme VIP and repair levels to discount
 * factors, and priceAfterOff picks one of them when vipOff is set. GenPayParam packs the listing,
 * the discounted price and the current user into a payment request.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Dto.Impl;

//有些数据是纯表中（如：ItemTemplate) 有些数据是要涉及到网络发送和接受的.
public class ShopItem : BaseItem
{
	public const int HOT_YES = 1;
	public const int VIP_OFF_YES = 1;

	public const int ACT_TYPE_NONE = 0;
	public const int ACT_TYPE_VIEW = 1;

	public ShopItemSaleType saleType;		// 售卖类型
	public System.DateTime saleStartTime;	// 售卖起始时间
	public System.DateTime saleEndTime;		// 售卖结束时间
	public int maxSaleCount;				// 最大的售卖数量
	public Dictionary<int, int> vipLevelMaxBuyCount;	// 售卖VIP等级对应的最大购卖数量
	public bool isSale;				// 是否可在购物清单，上架出售
	public int curBuyCount;					// 已购买数目
	public CurrencyType currencyType;		// 货币类型
	public float price;				// 价格
	public string strPrice;
	public int hot;		
	public int vipOff;
	public int actType;

	/// <summary>
	/// Discount factors indexed by level. A level past the end uses the last entry, so
	/// getExtreamOff(15) returns 0.7 and getVipOff(2) returns 0.95.
	/// </summary>
	private static float[] repairOff = new float[] {1, 0.9f, 0.9f, 0.9f, 0.9f, 0.9f, 0.9f};
	private static float[] off = new float[] {1, 0.95f, 0.95f, 0.9f, 0.9f, 0.9f, 0.9f};
	private static float[] extreamOff = new float[] {1, 0.9f, 0.9f, 0.85f, 0.85f, 0.8f, 0.7f, 0.7f, 0.7f, 0.7f, 0.7f};

	public static float getRepairOff(int level) {
		if (level >= repairOff.Length)
			return repairOff[repairOff.Length-1];
		return repairOff[level];
	}

	public static float getExtreamOff(int level) {
		if (level >= extreamOff.Length)
			return extreamOff[extreamOff.Length-1];
		return extreamOff[level];
	}

	public static float getVipOff(int level) {
		if (level >= off.Length)
			return off[off.Length-1];
		return off[level];
	}   

	public uint leftCount {
		get { 
			BagIdxData bagIdxData = BagIdxMgr.i.GetBagIdxData (sId);
			// Remaining stock is the cap minus the sold count from BagIdxMgr; when there is no
			// entry, it reports 0.
			if (null != bagIdxData)
				return (uint)(maxSaleCount - bagIdxData.nowSaleCnt);
			return 0;
		}
	} // 剩余量

	public float priceAfterOff {
		get {
			if(vipOff == VIP_OFF_YES)
			{ //vip等级存在则用vip等级，如果不存在则用极速vip等级
				// Extreme VIP takes precedence over plain VIP. For example, price 199 at VipLevel
				// 3 with no extreme level gives 199 * 0.9 = 179.1, rounded to 179. Without either
				// level, the raw price is returned.
				if(UserMgr.i.MyUserData.VipLevel > 0 && UserMgr.i.MyUserData.ExtremeVIP <= 0)
					return (uint)Mathf.RoundToInt(price * getVipOff(UserMgr.i.MyUserData.VipLevel));
				else if(UserMgr.i.MyUserData.ExtremeVIP > 0)
					return (uint)Mathf.RoundToInt(price * getExtreamOff(UserMgr.i.MyUserData.ExtremeVIP));
			}
			else
				return price;
			return price;
		}
	}//计算完VIP优惠的价格
	/// <summary>
	/// saleType == (saleType &amp; flag) holds only when saleType has no bits outside flag; sold
	/// out also needs leftCount to be 0.
	/// </summary>
	public bool IsSaleOut { get { return leftCount == 0 && saleType != ShopItemSaleType.Null && saleType == (saleType & ShopItemSaleType.SaleOut); } }
	public bool IsTimeLimited { get { return saleType != ShopItemSaleType.Null && saleType == (saleType & ShopItemSaleType.SaleTime); } }
	public bool IsSaleCountLimited { get { return saleType != ShopItemSaleType.Null && saleType == (saleType & ShopItemSaleType.SaleOut); } }
	/// <summary>
	/// Compares saleEndTime against the device's local clock.
	/// </summary>
	public bool IsOverdue { get { return saleType != ShopItemSaleType.Null && saleType == (saleType & ShopItemSaleType.SaleTime) && System.DateTime.Now > saleEndTime; } } // 已过期的，限时销售道具的另外一种表现
	public bool IsNewAdd { get { return saleType != ShopItemSaleType.Null && saleType == ShopItemSaleType.New; } }
	public bool IsHaveVipLimit { get { return std.vip > 0; } }

	public bool IsVipLevelMeetRequirements(int vip) {
		return vip >= std.vip;
	}

	public bool IsExtremeVIPMeetRequirements(int extremeVIP) {
		return extremeVIP >= std.extremeVIP;
	}

	public bool IsHaveEnoughBuyCount(int vip, int buyCount)
	{
		// Only count-limited items are checked, and the VIP level must have an entry. For example,
		// a cap of 5 with curBuyCount 3 allows buyCount 2 but not 3.
		if (IsSaleCountLimited)
		{
			if (vipLevelMaxBuyCount == null || vipLevelMaxBuyCount.Count == 0)
				return false;
			if (!vipLevelMaxBuyCount.ContainsKey(vip))
				return false;
			return vipLevelMaxBuyCount[vip] >= (curBuyCount + buyCount);
		}
		return true;
	}

	public NativePayParam GenPayParam()
	{
		// count falls back to 1 when curBuyCount is 0 or less; itemPrice is the list price and
		// priceAfterOff is the discounted one.
		return new NativePayParam
		{
			userid = UserMgr.i.strMyUserId,
			productId = std.productId,
			itemId = sId,
			itemName = std.name,
			itemPrice = price,
			priceAfterOff = priceAfterOff,
			itemDesc = std.des,
			userName = UserMgr.i.MyUserData.m_NickName,
			count = curBuyCount <= 0 ? 1 : curBuyCount,
			isCash = currencyType == CurrencyType.Cash,
		};
	}
}
