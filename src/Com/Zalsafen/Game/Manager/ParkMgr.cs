using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The park: holds the interaction entries of xml/lan/&lt;lang&gt;/park_cfg.
    /// </summary>
    public class ParkMgr
    {
        private static ParkMgr _i;

        public static ParkMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new ParkMgr();
                }
                return _i;
            }
        }

        private XmlNodeList parkInterNodes;

        /// <summary>
        /// The players of the park busy with a facility or an interaction, by user id.
        /// </summary>
        private HashSet<int> busyUserIds = new HashSet<int>();

        /// <summary>
        /// The lobby room of the park the player is in (or goes to).
        /// </summary>
        public ParkHouseData curHouse;

        /// <summary>
        /// Goes to the park: into its first room open to all (parkLobbyHouseCfg).
        /// </summary>
        public void EnterPark()
        {
            List<ParkHouseData> houses = ParkLobbyHousePrototypeTable.i.GetDefTenPrototype();
            if (houses.Count == 0)
            {
                DebugTool.LogError("[ParkMgr.EnterPark] no park room open");
                return;
            }
            EnterPark(houses[0]);
        }

        /// <summary>
        /// Goes to the park's room: the socket connects to its server and zone, logs in and joins
        /// the room (CallFunctions.SmartEventCall), and then the park is entered (Park.Enter).
        /// </summary>
        public void EnterPark(ParkHouseData house)
        {
            curHouse = house;
            SmartLogic smartLogic = GameBridge.logicMgr.GetLogic<SmartLogic>();
            smartLogic.smartDto.ip = house.serverIP;
            smartLogic.smartDto.port = house.port;
            smartLogic.smartDto.zone = house.zone;
            smartLogic.smartDto.roomId = house.id.ToString();
            GameBridge.yxClient.socketManager.Connect(house.serverIP, house.port);
        }

        /// <summary>
        /// The park has been entered: the player is in it with the pet chosen.
        /// </summary>
        public void OnEnterPark(Park park)
        {
            busyUserIds.Clear();
            NNPetAI petAI = AddPlayer(park, UserMgr.i.MyUserData);
            if (petAI != null)
            {
                PetAICtrl.i.MyPetAI = petAI;
            }
        }

        /// <summary>
        /// A player is in the park with the pet chosen (another player's: the first of its record),
        /// built as at home; the pet's AI, or null when the player has none.
        /// </summary>
        private NNPetAI AddPlayer(Park park, UserData userData)
        {
            PetData petData = userData.CurSelPetData;
            GameObject go = petData == null ? null : PetFactory.GeneratePetByData(petData);
            NNPetAI petAI = go == null ? null : go.GetComponent<NNPetAI>();
            return petAI == null ? null : park.AddPlayer(userData, petAI);
        }

        /// <summary>
        /// Another player of the park's room (its record, from ParkAction) is in the park: its pet
        /// runs in from the park's side to its place.
        /// </summary>
        public void AddOtherPlayer(UserData userData)
        {
            if (Park.ins == null || userData.userId == UserMgr.i.MyUserId
                || Park.ins.GetUserData(userData.strUserId) != null)
            {
                return;
            }
            NNPetAI petAI = AddPlayer(Park.ins, userData);
            if (petAI != null)
            {
                petAI.SetTarget(petAI.transform.position);
                petAI.transform.position += new Vector3(-300f, 0f, 0f);
                petAI.DoMove(PetMoveType.Run, null);
            }
        }

        /// <summary>
        /// The player has left the park's room: the player and its pet are no longer in the park.
        /// </summary>
        public void RemovePlayer(int userId)
        {
            busyUserIds.Remove(userId);
            if (Park.ins != null)
            {
                Park.ins.RemovePlayer(userId.ToString());
            }
        }

        /// <summary>
        /// The park is left: its room's connection is closed.
        /// </summary>
        public void OnLeavePark()
        {
            busyUserIds.Clear();
            curHouse = null;
            GameBridge.logicMgr.GetLogic<SmartLogic>().Disconnect();
        }

        /// <summary>
        /// Whether the player is busy with a facility or an interaction.
        /// </summary>
        public bool IsBusy(int userId)
        {
            return busyUserIds.Contains(userId);
        }

        /// <summary>
        /// Whether the player is busy, telling so when it is.
        /// </summary>
        public bool CheckBusyAndHint(int userId)
        {
            if (!IsBusy(userId))
            {
                return false;
            }
            TipMgr.i.Alert(LocalLang.PARK_BUSY);
            return true;
        }

        public void SetBusy(int userId, bool isBusy)
        {
            if (isBusy)
            {
                busyUserIds.Add(userId);
            }
            else
            {
                busyUserIds.Remove(userId);
            }
        }

        /// <summary>
        /// Whether the player has blacklisted that user.
        /// </summary>
        public bool IsMyBlock(int userId)
        {
            return FrdMgr.i.ContainsBlack(userId);
        }

        /// <summary>
        /// Whether that user has blacklisted the player: the park's records of its players do not
        /// tell, so none is known to.
        /// </summary>
        public bool IsOtherBlock(int userId)
        {
            return false;
        }

        /// <summary>
        /// The player's pet uses the facility (a tap on it): the pet plays on it, the player busy
        /// till it is done.
        /// </summary>
        public void UseFacility(ParkBaseAI facility)
        {
            int myUserId = UserMgr.i.MyUserId;
            NNPetAI petAI = Park.ins == null ? null : Park.ins.GetUserDogAi(UserMgr.i.strMyUserId);
            if (petAI == null || CheckBusyAndHint(myUserId) || !facility.CanUse())
            {
                return;
            }
            SetBusy(myUserId, true);
            facility.StartAI(petAI.transform, OnFacilityEnd, UserMgr.i.strMyUserId);
        }

        private void OnFacilityEnd(object param)
        {
            SetBusy(UserMgr.i.MyUserId, false);
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/park_cfg; its entries are kept as parsed.
        /// </summary>
        public string parkInterXml
        {
            set
            {
                parkInterNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The interaction prop of that id (the park_cfg entry whose "id" it is), null when there is
        /// none.
        /// </summary>
        public ParkInterProp GetParkInterProp(int id)
        {
            if (parkInterNodes == null)
            {
                return null;
            }
            foreach (XmlNode node in parkInterNodes)
            {
                if (node.Attributes == null || node.Attributes["id"] == null || node.Attributes["id"].Value != id.ToString())
                {
                    continue;
                }
                ParkInterProp prop = new ParkInterProp();
                prop.id = id;
                prop.cost = XMLFactory.IntAttr(node, "cost");
                return prop;
            }
            return null;
        }
    }
}
