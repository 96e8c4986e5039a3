/*
 * Loads the summer activity configuration from XML into a static table, keyed first by activity id
 * and then by reward id. It also keeps the player's progress as sent by the server: pay points,
 * the online package fields and the reward ids already exchanged in each activity. UpdatePanel
 * picks one activity and sets each reward's receivedState by comparing it with the exchanged ids,
 * the pay points, the user's VIP level or the days since the activity started. Server replies pass
 * through ParseGetMsg or ParseExchangeMsg into ParseActivityData, and the exchange reply also adds
 * bag items and money. The xml setter must run before UpdatePanel, which returns early for an
 * activity id missing from the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Net;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class SummerActivityMgr
{
	/// <summary>
	/// Both dates are parsed once, on first use of the class, from the BaseData values at that
	/// moment; later changes to those values are not seen.
	/// </summary>
	public static DateTime startTime = CommonUtils.DateParse(BaseData.actStartTime);
	public static DateTime endTime = CommonUtils.DateParse(BaseData.actEndTime);
	#region 成员变量

	private static SummerActivityMgr _i;
	private int payPoint;
	private string onlinePackageLastTime;
	private int onlinePackageId;
	/// <summary>
	/// The data dic.保存本次活动所有数据
	/// </summary>
	public static Dictionary<int, Dictionary<int, SummerActivityData>> dataDic = new Dictionary<int, Dictionary<int, SummerActivityData>>();
	/// <summary>
	/// The exchaged item dic.被兑换的物品
	/// </summary>
	private Dictionary<int, List<int>> exchagedIdDic = new Dictionary<int, List<int>>();

	/// <summary>
	/// The index of the current panel id.
	/// </summary>
	private int currentPanelIdx;
	#endregion
	#region 静态属性
	/// <summary>
	/// Lazy singleton: Init runs once, on creation.
	/// </summary>
	public static SummerActivityMgr i
	{
		get
		{
			if (_i == null)
			{
				_i = new SummerActivityMgr();
				_i.Init();
			}
			return _i;
		}
	}



	/// <summary>
	/// Resets pay points and exchanged ids only; the online package fields and the static
	/// configuration table keep their values.
	/// </summary>
	public void Init()
	{
		payPoint = 0;
		exchagedIdDic.Clear();
	}
	#endregion
	#region 静态设置

	/// <summary>
	/// Sets the xml.
	/// </summary>
	/// <value>The xml.</value>
	public static string xml
	{
		set
		{
			// Empty text keeps the previous table; otherwise the table is cleared and rebuilt from
			// scratch.
			if (CommonUtils.IsEmpty(value))
			{
				return;
			}

			dataDic.Clear();
			System.Xml.XmlNodeList list = XMLFactory.GetChildNodes(value);

			foreach (System.Xml.XmlNode node in XMLFactory.Elements(list))
			{
				// An element without activity_id is stored under activity 0. A later element with
				// the same activity and id replaces the earlier one.
				int id = 0;
				SummerActivityData data = new SummerActivityData();
				foreach (System.Xml.XmlAttribute xa in node.Attributes)
				{
					switch (xa.Name)
					{
					case "activity_id":
						id = CommonUtils.ParseInt(xa.Value);
						break;
					case "id":
						data.id = CommonUtils.ParseInt(xa.Value);
						break;
					case "bone":
						data.awardBone = CommonUtils.ParseInt(xa.Value);
						break;
					case "item":
						// The raw comma-separated parts are stored unparsed.
						data.items = (xa.Value.Split(','));
						break;
					case "pay_point":
						data.requiredBone = CommonUtils.ParseInt(xa.Value);
						break;
					case "vip":
						data.requiredVip = CommonUtils.ParseInt(xa.Value);
						break;
					}
				}
				
				//记录所有活动
				if (!dataDic.ContainsKey(id))
				{
					dataDic[id] = new Dictionary<int, SummerActivityData>();
				}
				dataDic[id][data.id] = data;
			}
		}
	}
	#endregion

	#region 显示面板
	/// <summary>
	/// Gets the index of the current panel.
	/// </summary>
	/// <value>The index of the current panel.</value>
	public int CurrentPanelIdx
	{
		get 
		{
			return currentPanelIdx;
		}
	}

	/// <summary>
	/// Updates the panel.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void UpdatePanel(int id)
	{
		if(!dataDic.ContainsKey(id))
		{
			return;
		}

		// Only activities 1, 2 and 3 have a panel; any other id in the table still becomes the
		// current index but updates nothing.
		currentPanelIdx = id;
		if(CurrentPanelIdx == 1)
		{
			UpdateRegistrationPanel();
		}
		else if(CurrentPanelIdx == 2)
		{
			UpdateRechargePanel();
        }
        else if (CurrentPanelIdx == 3)
        {
            UpdateVipPanel();
        }

    }

	/// <summary>
	/// Updates the registration panel.
	/// </summary>
	private void UpdateRegistrationPanel()
	{
		List<YxWrapItemData> dataList = new List<YxWrapItemData>();
		Dictionary<int, SummerActivityData>.Enumerator itor = dataDic[CurrentPanelIdx].GetEnumerator();
        // curDay is the whole days elapsed since startTime, plus 2. The cast truncates toward
        // zero, so a time just before startTime also gives 2. Example: three and a half days after
        // the start, curDay is 5. The first five entries in the table's enumeration order are
        // visited. Ids below 4 become claimed (2) or missed (0), id 4 is claimable (1) unless
        // already exchanged, and id 5 is hidden with state 0.
        int curDay = 2;
        curDay += (int)(BaseData.nowServerDateTime - startTime).TotalDays;
		int count = 0;
		while(itor.MoveNext())
		{
			if(count >= curDay)
			{
				break;
			}
			SummerActivityData data = itor.Current.Value;
			// Cleared on each pass so that an entry hidden on an earlier day shows once its day
			// comes.
			data.isHidden = false;

			if(data.id < curDay-1)
			{
				if(HasExchangedThisId(1, data.id))
					data.receivedState = 2;
				else
					data.receivedState = 0;
			}
			else if(data.id == curDay-1)
			{
				if(!HasExchangedThisId(1, data.id))
					data.receivedState = 1;
				else
					data.receivedState = 2;
			}
			else if(data.id == curDay)
			{
				data.receivedState = 0;
				data.isHidden = true;
			}
            
            dataList.Add(data);
            count++;
		}
    }

	/// <summary>
	/// Updates the recharge panel.
	/// </summary>
	private void UpdateRechargePanel()
	{
		List<YxWrapItemData> dataList = new List<YxWrapItemData>();
		Dictionary<int, SummerActivityData>.Enumerator itor = dataDic[CurrentPanelIdx].GetEnumerator();
		while(itor.MoveNext())
		{
			SummerActivityData data = itor.Current.Value;
			// A reward unlocks once payPoint reaches its requiredBone. An unlocked reward is 1, or
			// 2 if activity 2's exchanged list holds its id.
			if(data.requiredBone <= payPoint)
			{
				if(!HasExchangedThisId(2, data.id))
					data.receivedState = 1;
				else
					data.receivedState = 2;
			}
			else
				data.receivedState = 0;
			dataList.Add(data);
		}
    }

    /// <summary>
    /// Updates the vip panel.
    /// </summary>
    private void UpdateVipPanel()
    {
        List<YxWrapItemData> dataList = new List<YxWrapItemData>();
        Dictionary<int, SummerActivityData>.Enumerator itor = dataDic[CurrentPanelIdx].GetEnumerator();
        while (itor.MoveNext())
        {
            SummerActivityData data = itor.Current.Value;
            // The VIP level is read from the user at the moment of the update, so a level change
            // shows only after UpdatePanel runs again.
            if (data.requiredVip <= UserMgr.i.MyUserData.VipLevel)
            {
                data.receivedState = 1;
                if (HasExchangedThisId(3, data.id))
                    data.receivedState = 2;
            }
            else
                data.receivedState = 0;
            dataList.Add(itor.Current.Value);
        }
    }
    #endregion

    /// <summary>
    /// Checks whether the given reward of an activity has been exchanged.
    /// </summary>
    /// <returns><c>true</c>, if the reward was exchanged, <c>false</c> otherwise.</returns>
    /// <param name="activity">Activity.</param>
    /// <param name="id">Reward identifier.</param>
    public bool HasExchangedThisId(int activity, int id)
	{
		// Returns false for an activity that has no exchanged list yet as well as for an id that
		// is absent.
		if(exchagedIdDic.ContainsKey(activity) && exchagedIdDic[activity].Contains(id))
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// Gets the pay point.
    /// </summary>
    /// <returns>The pay point.</returns>
    public int GetPayPoint()
	{
		return payPoint;
	}

	#region 请求网络信息
	/// <summary>
	/// Parses the get message.
	/// </summary>
	/// <param name="json">Json.</param>
	public void ParseGetMsg(JSONObject json)
	{
		// A null reply is ignored.
		if(json == null)
		{
			return;
		}
		Debug.LogError("ParseGetMsg Data Send : " + json.SendDataJosn);
		Debug.LogError("ParseGetMsg Data Recd : " + json.RecdDataJosn);

		if (json.RecdHasKey("activity_data"))
		{
			Hashtable tab = json.GetRecd<Hashtable>("activity_data");
			ParseActivityData(tab);
		}
	}

	/// <summary>
	/// Parses the activity data.
	/// </summary>
	/// <param name="table">Table.</param>
	public void ParseActivityData(Hashtable table)
	{
		if(table == null)
		{
			return;
		}

		if(table.ContainsKey("activity_data_json"))
		{
			ParseActivityDataJson(CommonUtils.GetVal<Hashtable>(table, "activity_data_json"));
		}
	}

	/// <summary>
	/// Parses the activity data json.
	/// </summary>
	/// <param name="data">Data.</param>
	private void ParseActivityDataJson(Hashtable data)
	{
		// Each field changes only when its key is present, so a reply carrying only some of the
		// keys keeps the other values.
		if(data.ContainsKey("pay_point"))
		{
			payPoint = CommonUtils.GetVal<int>(data, "pay_point");
		}

		if (data.ContainsKey("online_package_last_time"))
		{
			onlinePackageLastTime = CommonUtils.GetVal<string>(data, "online_package_last_time");
		}

		if (data.ContainsKey("online_package_id"))
		{
			onlinePackageId = CommonUtils.GetVal<int>(data, "online_package_id");
		}

		if(data.ContainsKey("exchanged"))
		{
			// Maps activity id strings to underscore-joined reward ids. For example "1": "1_2_3"
			// adds 1, 2 and 3 to activity 1's list. Ids are only ever added, and an id already
			// listed is skipped.
			Hashtable table = CommonUtils.GetVal<Hashtable>(data, "exchanged");

			if (table != null && table.Count > 0)
			{
				foreach (string tid in table.Keys)
				{
					int id = CommonUtils.ParseInt(tid);
					if(!exchagedIdDic.ContainsKey(id))
					{
						exchagedIdDic[id] = new List<int>();
					}

					string[] eid = CommonUtils.GetVal<string>(table, tid).Split('_');
					for(int idx = 0; idx < eid.Length; idx++)
					{
						int value = CommonUtils.ParseInt(eid[idx]);
						if(!exchagedIdDic[id].Contains(value))
							exchagedIdDic[id].Add(value);
					}
				}
			}
		}
	}

	/// <summary>
	/// Parses the exchange message.
	/// </summary>
	/// <param name="json">Json.</param>
	public void ParseExchangeMsg(JSONObject json)
	{
		// Unlike ParseGetMsg there is no null check here. A reply may update the activity data,
		// add bag items and update money, each only when its key is present.
		Debug.LogError("ParseExchangeMsg Data Send : " + json.SendDataJosn);
		Debug.LogError("ParseExchangeMsg Data Recd : " + json.RecdDataJosn);
		if (json.RecdHasKey("activity_data"))
		{
			Hashtable tab = json.GetRecd<Hashtable>("activity_data");
			ParseActivityData(tab);
		}

		if (json.RecdHasKey("bag_data"))
		{
			Hashtable tab = json.GetRecd<Hashtable>("bag_data");
			foreach (Hashtable bagTable in tab.Values)
			{
				BagItem bagItem = ParseBagItem(bagTable);
				BagMgr.i.AddItem(bagItem);
			}
		}

		if (json.RecdHasKey("money_data"))
		{
			// The money data is parsed from the whole reply object, not from the money_data part.
			UserMgr.i.MyUserData.moneyData.ParseData(json);
		}
	}

	private BagItem ParseBagItem(Hashtable table)
	{
		BagItem bagItem = new BagItem();
		bagItem.sId = CommonUtils.GetVal<string>(table, "item_id");
		bagItem.idx = CommonUtils.GetVal<ulong>(table, "idx");
		// The key joins item id and idx with an underscore: item "abc" with idx 7 gives "abc_7".
		bagItem.key = bagItem.sId + "_" + bagItem.idx;
		bagItem.expireDay = CommonUtils.GetVal<DateTime>(table, "expire");
		bagItem.bind = CommonUtils.GetVal<int>(table, "bind");
		bagItem.uId = UserMgr.i.strMyUserId;
		bagItem.num = CommonUtils.GetVal<int>(table, "num");

		return bagItem;
	}
	#endregion
}

/// <summary>
/// One reward entry of an activity: its configured requirements and award, plus the display state
/// that the panel updates write into it.
/// </summary>
public class SummerActivityData : Com.Zalsafen.Common.UI.YxWrapItemData
{
	#region Members
	/// <summary>
	/// Items.
	/// </summary>
	public string[] items;

	/// <summary>
	/// The required bone. 抽奖需要绑钻数量
	/// </summary>
	public int requiredBone;

	/// <summary>
	/// The required vip. 兑换时的vip等级
	/// </summary>
	public int requiredVip;

    /// <summary>
    /// The awardbone. 抽奖奖励绑钻数量
    /// </summary>
    public int awardBone;

	/// <summary>
	/// Set only by the registration panel, for the entry of the day after the claimable one.
	/// </summary>
	public bool isHidden;

	/// <summary>
	/// Stays at 1 (claimable) until a panel update sets it.
	/// </summary>
	public int receivedState = 1;//0-不可领，1-可领，2-已领
	#endregion
}
