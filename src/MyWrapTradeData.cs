/*
 * A wrapped list item that itself holds a list of wrapped items, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;

public class MyWrapTradeData : YxWrapItemData {
	public List<YxWrapItemData> myDataList = new List<YxWrapItemData>();
}
