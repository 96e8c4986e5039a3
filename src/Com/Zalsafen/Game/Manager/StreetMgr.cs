using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The street: the homes along it by their plates (loaded from the server when the street's
    /// screen starts, AddLoadProcess), the plate looked at (m_nCurrPlate), and visiting a home.
    /// </summary>
    public class StreetMgr
    {
        private static StreetMgr _i;

        public static StreetMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new StreetMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// The plate of the home looked at (StreetUI.ShowHomeInfo).
        /// </summary>
        public int m_nCurrPlate;

        private SortedDictionary<int, HomeInfoData> homes = new SortedDictionary<int, HomeInfoData>();

        /// <summary>
        /// The homes of the street, by their plates in order.
        /// </summary>
        public List<HomeInfoData> Homes
        {
            get { return new List<HomeInfoData>(homes.Values); }
        }

        /// <summary>
        /// Loads the homes along the street around the player's plate; the street's screen shows
        /// them when they come.
        /// </summary>
        public void AddLoadProcess()
        {
            StreetDto dto = GameTool.GetDto<StreetDto>();
            dto.msg = "street";
            dto.cmd = "1";
            dto.plate = UserMgr.i.MyUserData.nPlate;
            dto.uiCallback = OnStreetLoaded;
            GameBridge.yxClient.SendHTTP(dto);
        }

        private void OnStreetLoaded(BaseDto dto)
        {
            if (dto.IsFail)
            {
                return;
            }
            Hashtable streetData = dto.GetRecd<Hashtable>("street_data");
            if (streetData != null)
            {
                homes.Clear();
                foreach (DictionaryEntry entry in streetData)
                {
                    Hashtable record = entry.Value as Hashtable;
                    if (record == null)
                    {
                        continue;
                    }
                    UserData userData = new UserData();
                    userData.Parse(record);
                    homes[userData.nPlate] = new HomeInfoData(userData);
                }
            }
            StreetUI street = UIParent.GetUI<StreetUI>();
            if (street != null)
            {
                street.mStreetMainUI.InitUI();
            }
        }

        /// <summary>
        /// The home of that plate, null when there is none; includeSelf: the player's own plate is
        /// the player's own home.
        /// </summary>
        public HomeInfoData GetHomeInfoData(int plate, bool includeSelf)
        {
            UserData selfData = UserMgr.i.MyUserData;
            if (includeSelf && selfData != null && plate == selfData.nPlate)
            {
                return new HomeInfoData(selfData);
            }
            HomeInfoData data;
            if (homes.TryGetValue(plate, out data))
            {
                return data;
            }
            return null;
        }

        /// <summary>
        /// Opens the street's screen as its prefab holds it: its home panel carries the HomeInfoAttr
        /// that StreetUI finds there. The prefab is not written, so the panel is put on the object the
        /// engine gives for the field before the screen wakes.
        /// </summary>
        public void OpenStreetUI()
        {
            if (UIParent.GetUI<StreetUI>() != null)
            {
                return;
            }
            GameObject go = new GameObject("StreetUI");
            go.SetActive(false);
            StreetUI street = go.AddComponent<StreetUI>();
            if (street.m_gHomeInfo.GetComponent<HomeInfoAttr>() == null)
            {
                street.m_gHomeInfo.AddComponent<HomeInfoAttr>();
            }
            UIParent.AddUIToLayer<StreetUI>(UILayerDef.FullScreenLayer, false, go.transform, null);
            go.SetActive(true);
        }

        /// <summary>
        /// Visits the home: the player's own goes back home; another's is the house shown, once its
        /// placed items (its owner's bag) have come.
        /// </summary>
        public void VisitHome(HomeInfoData data)
        {
            if (data == null || data.userData == null)
            {
                return;
            }
            if (data.userData.userId == UserMgr.i.MyUserId)
            {
                House.OpenScene();
                return;
            }
            UserMgr.i.curVisitUserId = data.userData.userId;
            UserMgr.i.VisitData = data.userData;
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.tUserId = data.userData.userId.ToString();
            dto.uiCallback = OnVisitBagLoaded;
            GameBridge.logicMgr.GetLogic<BagLogic>().GetUserBagData(dto);
        }

        private void OnVisitBagLoaded(BaseDto dto)
        {
            House.GoTo(Location.Lobby);
        }
    }
}
