using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Travel: holds the entries of the travel map, country, item, paint, combine and mark-event xml.
    /// </summary>
    public class TravelMgr
    {
        private static TravelMgr _i;

        public static TravelMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new TravelMgr();
                }
                return _i;
            }
        }

        private XmlNodeList mapPositionNodes;
        private XmlNodeList countryNodes;
        private XmlNodeList travelItemNodes;
        private XmlNodeList scenePaintNodes;
        private XmlNodeList travelCombineItemNodes;
        private XmlNodeList travelMarkEventNodes;

        private SortedDictionary<int, Vector3> mapPositions = new SortedDictionary<int, Vector3>();
        private Dictionary<int, string> countryNames = new Dictionary<int, string>();
        private List<TravelGoodsItem> goods = new List<TravelGoodsItem>();
        private List<TravelScenePaintItemData> scenePaints = new List<TravelScenePaintItemData>();
        private Dictionary<string, List<TravelCombineItemStd>> combineItems = new Dictionary<string, List<TravelCombineItemStd>>();
        private Dictionary<int, TravelMarkEventItemCfg> markEvents = new Dictionary<int, TravelMarkEventItemCfg>();

        /// <summary>
        /// The travel scene while the player travels.
        /// </summary>
        private GameObject travelScene;

        /// <summary>
        /// The map point the player is at (the last event point tapped).
        /// </summary>
        public int curMapId;

        /// <summary>
        /// The event points of the travel map (TravelScenePos) by map id: where each stands.
        /// </summary>
        public SortedDictionary<int, Vector3> MapPositions
        {
            get { return mapPositions; }
        }

        /// <summary>
        /// The name of the country of a map point (cfg_travel_country), empty when none.
        /// </summary>
        public string GetCountryName(int mapId)
        {
            string name;
            return countryNames.TryGetValue(mapId, out name) ? name : string.Empty;
        }

        /// <summary>
        /// The goods sold while travelling (cfg_travel_item).
        /// </summary>
        public List<TravelGoodsItem> Goods
        {
            get { return goods; }
        }

        /// <summary>
        /// The pictures of the travel scene (TravelScenePaintCfg).
        /// </summary>
        public List<TravelScenePaintItemData> ScenePaints
        {
            get { return scenePaints; }
        }

        /// <summary>
        /// What combining an item needs (cfg_travel_combine), none when it is not combined.
        /// </summary>
        public List<TravelCombineItemStd> GetCombineItems(string itemId)
        {
            List<TravelCombineItemStd> list;
            return itemId != null && combineItems.TryGetValue(itemId, out list) ? list : new List<TravelCombineItemStd>();
        }

        /// <summary>
        /// The event of a map point (cfg_travel_mark_event_cfg), null when it has none.
        /// </summary>
        public TravelMarkEventItemCfg GetMarkEvent(int mapId)
        {
            TravelMarkEventItemCfg cfg;
            return markEvents.TryGetValue(mapId, out cfg) ? cfg : null;
        }

        /// <summary>
        /// The player sets off: the travel scene is made as its level holds it (its camera looking at
        /// the map, its gestures, the map's pictures and an event point at each map position), and
        /// the travel screens open over the black backdrop. The level is not written, so it is made
        /// here.
        /// </summary>
        public void EnterTravel()
        {
            ExitTravel();
            travelScene = new GameObject("Travel");
            GameObject cameraGo = new GameObject("TravelCamera");
            cameraGo.transform.parent = travelScene.transform;
            cameraGo.tag = "MainCamera";
            cameraGo.transform.localPosition = new Vector3(0f, 0f, -1000f);
            Camera camera = cameraGo.AddComponent<Camera>();
            cameraGo.AddComponent<TravelCamera>();

            GameObject fgGo = new GameObject("TravelFG");
            fgGo.transform.parent = travelScene.transform;
            fgGo.AddComponent<ScreenRaycaster>();
            fgGo.AddComponent<TravelFG>().m_MainCamera = camera;

            foreach (TravelScenePaintItemData paint in scenePaints)
            {
                GameObject paintGo = new GameObject(paint.textureName);
                paintGo.transform.parent = travelScene.transform;
                paintGo.transform.localPosition = paint.vPos;
                paintGo.transform.localScale = paint.vScale;
                paintGo.AddComponent<MeshRenderer>().material.mainTexture = UnityTools.GetResources<Texture>(paint.folderName + "/" + paint.textureName);
            }

            foreach (KeyValuePair<int, Vector3> pos in mapPositions)
            {
                GameObject markGo = new GameObject("mark_" + pos.Key);
                markGo.transform.parent = travelScene.transform;
                markGo.transform.localPosition = pos.Value;
                markGo.AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 10f);
                markGo.AddComponent<TravelMarkPoint>().mapId = pos.Key;
            }

            TravelBlackBackgroundUI.OpenUI();
            TravelMainUI.OpenUI();
        }

        /// <summary>
        /// The player is back from travelling: the travel scene and screens go.
        /// </summary>
        public void ExitTravel()
        {
            if (travelScene != null)
            {
                Object.Destroy(travelScene);
                travelScene = null;
            }
            TravelMainUI.CloseUI();
            TravelBlackBackgroundUI.CloseUI();
            if (UIParent.GetUI<TravelNoticeUI>() != null)
            {
                UIParent.RemoveUI<TravelNoticeUI>();
            }
        }

        /// <summary>
        /// An event point was tapped: the player is at that map point and its event is told
        /// (TravelNoticeUI).
        /// </summary>
        public void OnTapMark(int mapId)
        {
            curMapId = mapId;
            TravelMarkEventItemCfg cfg = GetMarkEvent(mapId);
            if (cfg == null)
            {
                return;
            }
            TravelNoticeUI.OpenUI(cfg);
        }

        private static float FloatAttr(XmlNode node, string name)
        {
            float val;
            float.TryParse(XMLFactory.Attr(node, name), NumberStyles.Float, CultureInfo.InvariantCulture, out val);
            return val;
        }

        /// <summary>
        /// A vector written "x,y,z".
        /// </summary>
        private static Vector3 VectorAttr(XmlNode node, string name, Vector3 dftVal)
        {
            string[] parts = XMLFactory.Attr(node, name).Split(',');
            if (parts.Length != 3)
            {
                return dftVal;
            }
            float x, y, z;
            float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
            float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
            float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// The text of xml/TravelScenePos; its entries are kept as parsed.
        /// </summary>
        public string XmlMapPositionCfg
        {
            set
            {
                mapPositionNodes = XMLFactory.GetChildNodes(value);
                mapPositions.Clear();
                foreach (XmlNode node in XMLFactory.Elements(mapPositionNodes))
                {
                    mapPositions[XMLFactory.IntAttr(node, "map_id")] = new Vector3(FloatAttr(node, "x"), FloatAttr(node, "y"), FloatAttr(node, "z"));
                }
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_travel_country; its entries are kept as parsed.
        /// </summary>
        public string XmlCountryCfg
        {
            set
            {
                countryNodes = XMLFactory.GetChildNodes(value);
                countryNames.Clear();
                foreach (XmlNode node in XMLFactory.Elements(countryNodes))
                {
                    countryNames[XMLFactory.IntAttr(node, "map_id")] = XMLFactory.Attr(node, "name");
                }
            }
        }

        /// <summary>
        /// The text of xml/cfg_travel_item; its entries are kept as parsed.
        /// </summary>
        public string XmlTravelItemCfg
        {
            set
            {
                travelItemNodes = XMLFactory.GetChildNodes(value);
                goods.Clear();
                foreach (XmlNode node in XMLFactory.Elements(travelItemNodes))
                {
                    TravelGoodsItem item = new TravelGoodsItem();
                    item.strId = XMLFactory.Attr(node, "item_id");
                    item.nPrice = XMLFactory.IntAttr(node, "price");
                    item.nCurrencyType = XMLFactory.IntAttr(node, "currency");
                    item.nType = XMLFactory.IntAttr(node, "type");
                    item.nMapId = XMLFactory.IntAttr(node, "map_id");
                    item.nDiscount = node.Attributes["discount"] == null ? 1f : FloatAttr(node, "discount");
                    item.InitStdItem();
                    goods.Add(item);
                }
            }
        }

        /// <summary>
        /// The text of xml/TravelScenePaintCfg; its entries are kept as parsed.
        /// </summary>
        public string XmlScenePaintCfg
        {
            set
            {
                scenePaintNodes = XMLFactory.GetChildNodes(value);
                scenePaints.Clear();
                foreach (XmlNode node in XMLFactory.Elements(scenePaintNodes))
                {
                    TravelScenePaintItemData data = new TravelScenePaintItemData();
                    data.nodeType = XMLFactory.Attr(node, "node_type");
                    data.textureName = XMLFactory.Attr(node, "texture");
                    data.folderName = XMLFactory.Attr(node, "folder");
                    data.depth = XMLFactory.IntAttr(node, "depth");
                    data.mapId = XMLFactory.IntAttr(node, "map_id");
                    data.vPos = VectorAttr(node, "pos", Vector3.zero);
                    data.vScale = VectorAttr(node, "scale", Vector3.one);
                    scenePaints.Add(data);
                }
            }
        }

        /// <summary>
        /// The text of xml/cfg_travel_combine; its entries are kept as parsed.
        /// </summary>
        public string XmlTravelCombineItemCfg
        {
            set
            {
                travelCombineItemNodes = XMLFactory.GetChildNodes(value);
                combineItems.Clear();
                foreach (XmlNode node in XMLFactory.Elements(travelCombineItemNodes))
                {
                    string itemId = XMLFactory.Attr(node, "item_id");
                    TravelCombineItemStd need = new TravelCombineItemStd();
                    need.strItemId = XMLFactory.Attr(node, "need_item_id");
                    need.nNeedCount = XMLFactory.IntAttr(node, "need_count");
                    if (!combineItems.ContainsKey(itemId))
                    {
                        combineItems[itemId] = new List<TravelCombineItemStd>();
                    }
                    combineItems[itemId].Add(need);
                }
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_travel_mark_event_cfg; its entries are kept as parsed.
        /// </summary>
        public string XmlTravelMarkEventCfg
        {
            set
            {
                travelMarkEventNodes = XMLFactory.GetChildNodes(value);
                markEvents.Clear();
                foreach (XmlNode node in XMLFactory.Elements(travelMarkEventNodes))
                {
                    TravelMarkEventItemCfg cfg = new TravelMarkEventItemCfg();
                    cfg.map_id = XMLFactory.IntAttr(node, "map_id");
                    cfg.eventId = XMLFactory.IntAttr(node, "event_id");
                    cfg.rareType = XMLFactory.IntAttr(node, "rare_type");
                    cfg.noticeType = XMLFactory.IntAttr(node, "notice_type");
                    cfg.resultType = XMLFactory.IntAttr(node, "result_type");
                    cfg.payNum = XMLFactory.IntAttr(node, "pay_num");
                    cfg.strNotice = XMLFactory.Attr(node, "notice");
                    markEvents[cfg.map_id] = cfg;
                }
            }
        }
    }
}
