/*
 * A wrapped list item for one trade entry, carrying pet, bag item and user data with its id,
 * price, price type and expiry text.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;


public class TradeData : YxWrapItemData
{
	public long id;
	public int type;
	public string expire;
	public PetData   petData;
	public BagItem   item;
	public UserData  userData;
	public int		 price;
	public int		 priceType;
	public string    itemDes;
	public int timeLimit;
}
