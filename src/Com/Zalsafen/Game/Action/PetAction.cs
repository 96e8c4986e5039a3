using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "pets" (Global.BindActions, PetLogic); the reply then reaches the
    /// dto's callbacks through AbstractBaseAction.
    /// </summary>
    public class PetAction : AbstractBaseAction
    {
        /// <summary>
        /// A pet's values told (cmd "1"): the health the server confirms; a sick pet whose health is
        /// full again is well, its sick bar closes. An adoption (cmd "3"): the reply's pets_data are
        /// the player's new pets, built in the room when the player is at home.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            switch (dto.cmd)
            {
                case "1":
                    FreshHealth(dto);
                    break;
                case "3":
                    AddAdoptedPets(dto.GetRecd<Hashtable>("pets_data"));
                    break;
            }
        }

        private void FreshHealth(BaseDto dto)
        {
            PetData petData = PetDataMgr.i.GetPetData(dto.GetRecd<int>("pets_id"));
            if (petData == null || !dto.resposeJSON.RecdHasKey("health"))
            {
                return;
            }
            petData.m_health.mValue = dto.GetRecd<int>("health");
            if (petData.m_IsSick && petData.m_health.mValue >= petData.m_health.mMax)
            {
                petData.m_IsSick = false;
                petData.sickSleepTime = string.Empty;
                NNPetAI petAI = PetAICtrl.i == null ? null : PetAICtrl.i.GetBind(petData.PetKey);
                if (petAI != null)
                {
                    UnityEngine.GameObject sickUI = petAI.GetFollowItem(SickUI.GetName(petData));
                    if (sickUI != null && sickUI.GetComponent<SickUI>() != null)
                    {
                        sickUI.GetComponent<SickUI>().Fresh();
                    }
                }
            }
        }

        private void AddAdoptedPets(Hashtable pets)
        {
            if (pets == null || UserMgr.i.MyUserData == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in pets)
            {
                PetData petData = PetDataMgr.i.ParsePetData(entry.Value as Hashtable, false);
                if (petData == null)
                {
                    continue;
                }
                UserMgr.i.MyUserData.AddPetData(petData);
                if (UserMgr.i.IsMyRoom && PetAICtrl.i != null)
                {
                    PetAICtrl.i.GenPetAtSittingRoom(petData);
                }
            }
        }
    }
}
