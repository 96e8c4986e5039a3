/*
 * Represents one owned inventory item on top of BaseItem and its std template: counts, expiry,
 * binding, pet costume, placement and photo paths. Whether the item is in use is derived, not
 * stored: setting petsId or location, or assigning IsUsed with any value, recomputes it from item
 * type, location and pet id. Changes to the used state and to per are sent to UsedPropertyChanged
 * and PercentChanged on the main thread, but only for the local player's items after the client
 * has entered the game. Clone and CopyTo duplicate the state field by field, copying the gift
 * arrays into new arrays.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using System.Collections.Generic;

public class BagItem : BaseItem
{

	public BagItem ()
	{
	}

	/// <summary>
	/// Raised through DispatchToMainThread with the new used state, and only from the IsUsed
	/// setter.
	/// </summary>
	public event VoidBoolDelegate UsedPropertyChanged;
	/// <summary>
	/// Raised on the main thread with the new per value when per is set on the local player's item
	/// while in game.
	/// </summary>
	public event VoidFloatDelegate PercentChanged;

	public bool isMy = true;
	//玩家ID 使用者userid
	public string uId = string.Empty;
	//主要是用于服装 扮成宠物  默认是-1
	public int prePetId = -1;

	/// <summary>
	/// Numeric item index; the paint paths group it into buckets with the integer division idx /
	/// 20000.
	/// </summary>
	public ulong idx;

	public string key;

	//公会 和   -- npc 为 0
	private int _petsId;
	public int petsId {
		get {
			return _petsId;
		}
		// Clearing to 0 first saves the previous id in prePetId. Either branch then makes IsUsed
		// recompute, because the IsUsed setter ignores the value passed.
		set {
			if (value == 0) {//如果宠物Id颜色幻化表设置为0，必然衣服就脱掉了，也是说该衣服未被使用，所有要设置isUsed = false
				prePetId = _petsId;
				_petsId = value;
				IsUsed = false;
			} else {
				_petsId = value;
				IsUsed = true;
			}
		}
	}

	//使用中..

	public bool isUse;

	public bool isInScene;

	//道具
	public bool IsAdditive {
		get {
			// Stackable when the template allows more than one per stack; num uses this to decide
			// whether to derive per.
			return std.maxAddNum > 1;
		}
	}

	private int _num = -1;
	/// <summary>
	/// 取道具数量
	/// </summary>
	public int num {
		get { return _num; }
		set {
			_num = value;
			// For non-stackable items with buyAddNum above 1, the count becomes a fraction: num 3
			// with buyAddNum 10 sets per to 0.3, which may raise PercentChanged.
			if (!IsAdditive && 1 < std.buyAddNum)
				per = (float)_num / std.buyAddNum;
		}
	}

	public float _per = 1.0f;
	//设定一个百分比
	public float per {
		get {
			return _per;
		}
		set {
			_per = value;

			//1.2版本规定: 只取本人的时候才会通知.
			if (uId != UserMgr.i.strMyUserId || !GameBridge.yxClient.IsEnterGame) {
				return;
			}

			GameBridge.yxClient.DispatchToMainThread((param) => {
				if (PercentChanged != null) {
					PercentChanged(_per);
				}
			}, null);
		}
	}

	/// <summary>
	/// 是否过期
	/// </summary>
	/// <value><c>true</c> if is expire; otherwise, <c>false</c>.</value>
	public bool isExpire {
		get {
			// Time expiry applies only when the template's expire is above 0, and it compares
			// against server time rather than the device clock.
			bool timeExpired = std.expire > 0 && expireDay <= BaseData.nowServerDateTime;
			bool paintMoneyExpired = false;
			if (Type == (int)ItemType.Paint) {
				// Paint items can also expire by money: with PaintMaxTtlMoney 500, a ttlMoney of
				// 500 counts as expired; a cap of 0 turns this check off.
				if (std.PaintMaxTtlMoney > 0)
					paintMoneyExpired = ttlMoney >= std.PaintMaxTtlMoney;
			}
			return timeExpired || paintMoneyExpired;
		}
	}

	public bool PaintIsInFind {
		get {
			return (std.paintCanFind && findId != 0);
		}
	}

	public bool PaintIsFindFinished {
		get {
			// A find needs both the template flag and a non-zero findId; without them the item is
			// never reported as finished.
			if (std.paintCanFind && findId != 0) {
				return BaseData.nowServerDateTime >= findEndTime;
			}
			return false;
		}
	}

	public System.DateTime createDateTime;

	/// <summary>
	/// 道具过期时间
	/// </summary>
	/// <value>The expireDay.</value>
	public System.DateTime expireDay;

	//下面是一些可能用到的字段,如果自动道具不用就不用管他们.

	private int _find_id;
	public int findId {
		get { return _find_id; }
		set { _find_id = value; }
	}

	public System.DateTime findEndTime;
	public string findUserId;
	public string find_nick_name;
	public int ttlMoney;
	public uint expireDays;

	/// <summary>
	/// 是否可交易道具
	/// </summary>
	/// <value><c>true</c> if isTradeable; otherwise, <c>false</c>.</value>
	public bool isTradeable {
		// Requires both the template flag and an unbound item.
		get { return std.isTradeable && !isBind; }
	}

	/// <summary>
	/// 是否绑定的物品, 绑定的物品 不可以交易
	/// </summary>
	/// <value><c>true</c> if is bind; otherwise, <c>false</c>.</value>
	public bool isBind {
		get {
			// Only the value 1 counts as bound; every other bind value is treated as unbound.
			return bind == 1;
		}
	}

	//是否绑定 为1 则此道具不可交易
	public int bind;

	public int typeIdx;

	public int subIdx;

	private bool _isUsed;
	public bool IsUsed {
		get {
			// The getter recomputes and stores _isUsed on every read. Paint and facility items are
			// used when placed anywhere but Location.None. A pet item also needs a non-zero petsId
			// and, for the local player, that the user still has that pet.
			if (Type == (int)ItemType.Paint || Type == (int)ItemType.Facility) {
				_isUsed = location != Location.None;
			} else if (Type == (int)ItemType.Pet) {
				_isUsed = petsId != 0 && (uId != UserMgr.i.strMyUserId || UserMgr.i.MyUserData.HasPets(petsId));
			} else {
				_isUsed = false;
			}
			return _isUsed;
		}
		set {
			// The setter ignores value and recomputes with the same rules, except that pets only
			// check petsId != 0.
			bool used = false;
			if (Type == (int)ItemType.Paint || Type == (int)ItemType.Facility) {
				used = location != Location.None;
			} else if (Type == (int)ItemType.Pet) {
				used = petsId != 0;
			} else {
				used = false;
			}

			// Only a change against the cached _isUsed raises the event. Because the getter also
			// refreshes that cache, reading IsUsed between a state change and this setter leaves
			// no difference to report.
			if (_isUsed != used) {
				_isUsed = used;
				// Copied into a local so the queued callback reports the value as it is at this
				// moment.
				bool _used = _isUsed;

				//1.2版本规定: 只取本人的时候才会通知.
				if (uId != UserMgr.i.strMyUserId || !GameBridge.yxClient.IsEnterGame) {
					return;
				}

				GameBridge.yxClient.DispatchToMainThread((param) => {
					if (UsedPropertyChanged != null) {
						UsedPropertyChanged(_used);
					}
				}, null);
			}
		}
	}

	/// <summary>
	/// 这个表示 扩充类的mutex 
	/// </summary>
	/// <value><c>true</c> if is mutex paint item; otherwise, <c>false</c>.</value>
	public bool IsMutexPaintItem {
		get {
			bool isMutex = Type == (int)ItemType.Paint;

			// Unlike IsHousePaintItem, this list leaves out Furnishings6 and adds decorative and
			// pet sub-types such as Plant, Flag and PetToilet.
			bool isMutexSub = Sub == (int)PaintItemType.Plant || Sub == (int)PaintItemType.Corona
			                  || Sub == (int)PaintItemType.Frame || Sub == (int)PaintItemType.Ornament || Sub == (int)PaintItemType.PhotoFrame
			                  || Sub == (int)PaintItemType.Windmill || Sub == (int)PaintItemType.Pillar || Sub == (int)PaintItemType.Flag
			                  || Sub == (int)PaintItemType.PetEatBowl || Sub == (int)PaintItemType.PetWaterBowl || Sub == (int)PaintItemType.PetToilet
			                  || Sub == (int)PaintItemType.PetInCarpet || Sub == (int)PaintItemType.PetFlooring
			                  || Sub == (int)PaintItemType.WallPaper || Sub == (int)PaintItemType.Floor || Sub == (int)PaintItemType.Furnishings1
			                  || Sub == (int)PaintItemType.Furnishings3 || Sub == (int)PaintItemType.Furnishings1_2 || Sub == (int)PaintItemType.Furnishings2
			                  || Sub == (int)PaintItemType.Furnishings4 || Sub == (int)PaintItemType.Furnishings5;
			return isMutex && isMutexSub;
		}
	}

	/// <summary>
	/// 每家场景一个家装 , 换家装后之前的都为使用状态
	/// </summary>
	/// <value><c>true</c> if is house paint item; otherwise, <c>false</c>.</value>
	public bool IsHousePaintItem {
		get {
			bool isHousePaint = Type == (int)ItemType.Paint;
			bool isHouseSub = (Sub == (int)PaintItemType.WallPaper || Sub == (int)PaintItemType.Floor
			                   || Sub == (int)PaintItemType.Furnishings2 || Sub == (int)PaintItemType.Furnishings1
			                   || Sub == (int)PaintItemType.Furnishings3 || Sub == (int)PaintItemType.Furnishings1_2
			                   || Sub == (int)PaintItemType.Furnishings4 || Sub == (int)PaintItemType.Furnishings5
			                   || Sub == (int)PaintItemType.Furnishings6);

			return isHousePaint && isHouseSub;
		}
	}

	/// <summary>
	/// 东西摆放的shake行为方式，是减速，还是急停
	/// </summary>
	/// <value>The type of the item shake.</value>
	public PaintItemShakeType ItemShakeType {
		get {
			return std.shakeType;
		}
	}

	private Location _location;
	public Location location {
		get {
			return _location;
		}
		set {
			// Every assignment, including Location.None from ResetPaintDisplayAttr, makes IsUsed
			// recompute, so placing or removing a paint or facility item updates its used state.
			_location = value;
			IsUsed = true;
		}
	}

	public string PaintLogicInfo {
		get {
			string result = string.Empty;
			// Debug text in the form key:: location, tab, [position]:value, tab, [rotation]:value.
			result += key + ":: ";
			result += location + "\t";
			result = result + "[position]:" + paintItemLocalPosition+ "\t";
			result = result + "[rotation]:" + paintItemLocalEulerAngles;
			return result;
		}
	}

	//item属性是否改变
	public bool IsDisplayAttrChanged (BagItem orgItem)
	{
		// Compares only placement (position, rotation and location); all other fields are ignored.
		return paintItemLocalPosition != orgItem.paintItemLocalPosition
		       || paintItemLocalEulerAngles != orgItem.paintItemLocalEulerAngles
		       || location != orgItem.location;
	}

	//backHouse
	public void ResetPaintDisplayAttr ()
	{
		// Clearing the location also makes a paint or facility item unused through the location
		// setter.
		location = Location.None;
	}

	//摆放位置
	public Vector3 paintItemLocalPosition;
	//摆放方向
	public Vector3 paintItemLocalEulerAngles;

	//摆放方式
	public PaintItemDisplaceType displaceType;


	/// <summary>
	///  照片album拼图内容
	/// </summary>
	public string photoAlbumImgPath;

	private string _photoAlbumImgName;
	/// <summary>
	/// Gets the name of the photo album image.
	/// </summary>
	/// <value>The name of the photo album image.</value>
	public string photoAlbumImgName {
		get {
			// Filled from key on the first read that finds it empty, then cached, so later changes
			// to key are not reflected.
			if (CommonUtils.IsEmpty (_photoAlbumImgName))
				_photoAlbumImgName = key + ".jpg";
			return _photoAlbumImgName;
		}
	}

	private string _concatPath = string.Empty;
	public string PaintConcatPath {
		get {
			// Rebuilt on every read. For example, sId 5, idx 45000, photoVer 2 and key k give
			// paint/5/2/45000/2/k.jpg, where the bucket is 45000 / 20000 = 2.
			_concatPath = "paint/" + sId + "/" + idx / 20000 + "/" + idx + "/" + photoVer + "/" + key + ".jpg";
			return _concatPath;
		}
	}

	public string NextVerPaintConcatPath {
		get {
			// Same layout with photoVer + 1; the example above gives paint/5/2/45000/3/k.jpg.
			return "paint/" + sId + "/" + idx / 20000 + "/" + idx + "/" + (photoVer + 1) + "/" + key + ".jpg";
		}
	}

	private string _defaultPath = string.Empty;
	public string PaintDefaultPicPath {
		get {
			_defaultPath = "ItemRes/Paint/Textures/00000000";
			return _defaultPath;
		}
	}

	private string _concatDirPath = string.Empty;
	// uploadFile->dir
	public string PaintConcatDirPath {
		get {
			// Computed once and then cached, so later changes to photoVer, uId, sId or idx don't
			// update it. A photoVer below 10000 gives paint/ plus uId; otherwise photoVer 12000
			// gives, for example, paint/5/2/45000/12000.
			if (string.IsNullOrEmpty(_concatDirPath)) {
				if (photoVer < 10000)
					_concatDirPath = "paint/" + uId;
				else
					_concatDirPath = "paint/" + sId + "/" + idx / 20000 + "/" + idx + "/" + photoVer;
			}

			return _concatDirPath;
		}

	}

	//礼物信息 ============================================
	public int photoVer;
	public int giftPrice;
	public bool giftIsCash;
	public string[] giftTops;
	public string[] giftBtms;
	public int giftCon;
	public int giftConOnly;
	public int giftLvl;
	public bool isGift; //自己礼物是否过期

	/// <summary>
	/// Builds a new item with the same state. The backing fields _petsId, _find_id, _isUsed and
	/// _location are copied directly, so no setter recomputes IsUsed or raises events.
	/// </summary>
	public BagItem Clone() {
		BagItem targetItem = new BagItem();
		targetItem.sId = this.sId;
		targetItem.idx = this.idx;
		targetItem.key = this.key;

		targetItem.isMy = this.isMy;
		targetItem.uId = this.uId;

		targetItem._petsId = this._petsId;
		targetItem.isUse = this.isUse;

		targetItem.isInScene = this.isInScene;

		// num and per go through their setters, so num may derive per first; per is assigned
		// afterwards and overrides that value.
		targetItem.num = this.num;
		targetItem.per = this.per;

		targetItem.expireDay = this.expireDay;

		targetItem._find_id = this._find_id;

		targetItem.findEndTime = this.findEndTime;
		targetItem.findUserId = this.findUserId;
		targetItem.find_nick_name = this.find_nick_name;
		targetItem.ttlMoney = this.ttlMoney;

		targetItem.expireDays = this.expireDays;

		targetItem._isUsed = this._isUsed;

		targetItem.paintItemLocalPosition = this.paintItemLocalPosition;
		targetItem.paintItemLocalEulerAngles = this.paintItemLocalEulerAngles;

		targetItem._location = this._location;
		targetItem.displaceType = this.displaceType;

		targetItem.giftPrice = this.giftPrice;
		targetItem.giftIsCash = this.giftIsCash;

		// Fresh arrays are made, so editing one item's gift lists does not change the other's.
		targetItem.giftTops = null;
		if (this.giftTops != null) {
			targetItem.giftTops = new string[this.giftTops.Length];
			this.giftTops.CopyTo(targetItem.giftTops, 0);
		}

		targetItem.giftBtms = null;
		if (this.giftBtms != null) {
			targetItem.giftBtms = new string[this.giftBtms.Length];
			this.giftBtms.CopyTo(targetItem.giftBtms, 0);
		}

		targetItem.giftCon = this.giftCon;
		targetItem.giftConOnly = this.giftConOnly;
		targetItem.giftLvl = this.giftLvl;
		targetItem.isGift = this.isGift;

		// Fields not assigned above, such as bind, photoVer and prePetId, keep their default
		// values in the copy.
		return targetItem;
	}

	/// <summary>
	/// Writes the same fields as Clone into an existing item, with the same setter order and array
	/// copying.
	/// </summary>
	public void CopyTo (BagItem to)
	{
		if (to == null)
			to = new BagItem();

		to.sId = this.sId;
		to.idx = this.idx;
		to.key = this.key;

		to.isMy = this.isMy;
		to.uId = this.uId;

		to._petsId = this._petsId;
		to.isUse = this.isUse;

		to.isInScene = this.isInScene;

		to.num = this.num;
		to.per = this.per;

		to.expireDay = this.expireDay;

		to._find_id = this._find_id;

		to.findEndTime = this.findEndTime;
		to.findUserId = this.findUserId;
		to.find_nick_name = this.find_nick_name;
		to.ttlMoney = this.ttlMoney;

		to.expireDays = this.expireDays;

		to._isUsed = this._isUsed;

		to.paintItemLocalPosition = this.paintItemLocalPosition;
		to.paintItemLocalEulerAngles = this.paintItemLocalEulerAngles;

		to._location = this._location;
		to.displaceType = this.displaceType;

		to.giftPrice = this.giftPrice;
		to.giftIsCash = this.giftIsCash;

		to.giftTops = null;
		if (this.giftTops != null) {
			to.giftTops = new string[this.giftTops.Length];
			this.giftTops.CopyTo(to.giftTops, 0);
		}

		to.giftBtms = null;
		if (this.giftBtms != null) {
			to.giftBtms = new string[this.giftBtms.Length];
			this.giftBtms.CopyTo(to.giftBtms, 0);
		}

		to.giftCon = this.giftCon;
		to.giftConOnly = this.giftConOnly;
		to.giftLvl = this.giftLvl;
		to.isGift = this.isGift;
	}
}
