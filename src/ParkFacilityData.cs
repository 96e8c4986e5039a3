/*
 * Holds park facility records loaded from XML and the AI type each one names. The singleton's xml
 * setter parses every child node's attributes into a ParkFacilityData and indexes it by id and by
 * name. Lookups by id, exact name or name fragment read those indexes, and GetType maps the
 * record's facilityAI string to one of five registered AI classes.
 */
using System.Xml;
using Com.Zalsafen.Common.Factory;
using System.Collections.Generic;
using System;

public class ParkFacilityData
{
    public int id;
    public string name;
    public string des;
    public int emotion;
    public int exp;
    public string facilityAI;
}

public class ParkFacilityCfg
{
    private Dictionary<int, ParkFacilityData> table = new Dictionary<int, ParkFacilityData>();
    private Dictionary<string, ParkFacilityData> nameTable = new Dictionary<string, ParkFacilityData>();

    private static ParkFacilityCfg ins;

    private Dictionary<string, System.Type> type2FacilityAi = new Dictionary<string, Type>();

    private ParkFacilityCfg()
    {
        // Keys are the bare class names, so a facilityAI attribute must match one exactly, e.g.
        // ParkFacilityJumpAI.
        type2FacilityAi[typeof(ParkFacilityMoveAI).Name] = typeof(ParkFacilityMoveAI);
        type2FacilityAi[typeof(ParkFacilityPaAI).Name] = typeof(ParkFacilityPaAI);
        type2FacilityAi[typeof(ParkFacilityYouyouAI).Name] = typeof(ParkFacilityYouyouAI);
        type2FacilityAi[typeof(ParkFacilityJumpAI).Name] = typeof(ParkFacilityJumpAI);
        type2FacilityAi[typeof(ParkFacilityJumpQuanquanAI).Name] = typeof(ParkFacilityJumpQuanquanAI);
    }

    public static ParkFacilityCfg i
    {
        get
        {
            // Created lazily on first access; the instance and its tables then stay for the rest
            // of the run.
            if (ins == null)
            {
                ins = new ParkFacilityCfg();
            }
            return ins;
        }
    }

    public string xml
    {
        set
        {
            XmlNodeList childList = XMLFactory.GetChildNodes(value);
            // Each set adds to the existing tables without clearing them; a repeated id or name
            // replaces the earlier record.
            for (int i = 0; i < childList.Count; i++)
            {
                XmlNode node = childList[i];

                ParkFacilityData data = new ParkFacilityData();
                XmlAttributeCollection attributes = node.Attributes;
                // Unknown attributes are ignored, and a number that fails to parse leaves the
                // field 0, since TryParse writes 0 on failure.
                foreach (XmlAttribute att in attributes)
                {
                    switch (att.Name)
                    {
                        case "id":
                            int.TryParse(att.Value, out data.id);
                            break;

                        case "name":
                            data.name = att.Value;
                            break;

                        case "des":
                            data.des = att.Value;
                            break;

                        case "emotion":
                            int.TryParse(att.Value, out data.emotion);
                            break;

                        case "exp":
                            int.TryParse(att.Value, out data.exp);
                            break;

                        case "facilityAI":
                            data.facilityAI = att.Value;
                            break;
                    }
                }
                table[data.id] = data;
                // Every node needs a name attribute: without one, name stays null and the name
                // index throws on a null key.
                nameTable[data.name] = data;
            }
        }
    }

    public ParkFacilityData GetFacilityData(int id)
    {
        if (table == null)
        {
            return null;
        }
        // An unknown id gives null rather than throwing.
        if (table.ContainsKey(id) == false)
        {
            return null;
        }
        return table[id];
    }

    public ParkFacilityData GetFacilityData(string name)
    {
        if (nameTable == null)
        {
            return null;
        }
        // A null name throws inside ContainsKey; an unknown name gives null.
        if (nameTable.ContainsKey(name) == false)
        {
            return null;
        }
        return nameTable[name];
    }

    /// <summary>
    /// A name equal to key gives its facility; otherwise the scan returns the first name containing
    /// key. With several matches, Dictionary enumeration
    /// order decides which one. A null key throws.
    /// </summary>
    public ParkFacilityData GetFacilityDataByKeyword(string key)
    {
        if (nameTable == null)
        {
            return null;
        }
        if (nameTable.ContainsKey(key) == false)
        {
            var items = nameTable.GetEnumerator();
            while (items.MoveNext())
            {
                var curName = items.Current.Key;
                if (curName.Contains(key))
                {
                    return nameTable[curName];
                }
            }
        }
        else
        {
            return nameTable[key];
        }
        return null;
    }

    public Type GetType(ParkFacilityData facilityData)
    {
        // An unregistered name gives null; a null record or a null facilityAI throws.
        if (type2FacilityAi.ContainsKey(facilityData.facilityAI))
        {
            return type2FacilityAi[facilityData.facilityAI];
        }
        return null;
    }
}
