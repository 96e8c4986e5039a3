/*
 * Keeps park lobby room entries parsed from XML in a lazily created shared instance with a private
 * constructor. Assigning xml rebuilds an id lookup, a list of all rooms in document order and a
 * list of the rooms marked open by default. GetPrototype and GetDefTenPrototype read from these.
 */
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;

using System.Xml;

public class ParkLobbyHousePrototypeTable
{
    private ParkLobbyHousePrototypeTable()
    {
    }

    private Dictionary<int, ParkHouseData> dict = new Dictionary<int, ParkHouseData>();
    private List<ParkHouseData> parkHouseList = new List<ParkHouseData>();
    private List<ParkHouseData> parkDftOpenList = new List<ParkHouseData>();
    private static ParkLobbyHousePrototypeTable ins;

    public static ParkLobbyHousePrototypeTable i
    {
        get
        {
            if (ins == null)
            {
                ins = new ParkLobbyHousePrototypeTable();
            }

            return ins;
        }
    }

    public string xml
    {
        set
        {
            // All three collections are cleared first, so each assignment replaces the previous
            // data rather than merging with it.
            parkHouseList.Clear();
            dict.Clear();
            parkDftOpenList.Clear();

            XmlNodeList xnl = XMLFactory.GetChildNodes(value);

            foreach (XmlNode xn in xnl)
            {
                ParkHouseData item = new ParkHouseData();
                foreach (XmlAttribute attr in xn.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "room_id":
                            item.id = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "zone":
                            item.zone = attr.Value;
                            break;
                        case "server_id":
                            item.serverId = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "server_ip":
                            item.serverIP = attr.Value;
                            break;
                        case "port":
                            item.port = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "room_name":
                            item.name = attr.Value;
                            break;
                        case "max_players":
                            item.maxNumberNoneVip = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "max_players_vip":
                            item.maxNumberVip=CommonUtils.ParseInt(attr.Value);
                            break;
                        case "is_def_open":
                            // Only 1 sets isDefOpen true; any other parsed value sets it false.
                            item.isDefOpen = CommonUtils.ParseInt(attr.Value) == 1;
                            break;
                    }
                }
                // With a repeated room_id the dictionary keeps the later node, while parkHouseList
                // keeps both, and so does parkDftOpenList when they are open by default.
                dict[item.id] = item;
                parkHouseList.Add(item);
                if (item.isDefOpen)
                {
                    parkDftOpenList.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Returns null for an id not present in the last parsed XML.
    /// </summary>
    public ParkHouseData GetPrototype(int id)
    {
        if (dict == null)
        {
            return null;
        }
        if (!dict.ContainsKey(id))
        {
            return null;
        }
        return dict[id];
    }

    /// <summary>
    /// 获取默认开启房间
    /// </summary>
    /// <returns></returns>
    public List<ParkHouseData> GetDefTenPrototype()
    {
        // Returns the internal list itself, so a caller's changes alter the table. The list is
        // emptied and refilled by the next xml assignment.
        return parkDftOpenList;
    }
}
