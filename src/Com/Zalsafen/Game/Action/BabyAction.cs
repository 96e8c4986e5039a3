using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "baby" (Global.BindActions, BabyLogic); the reply then reaches the
    /// dto's callbacks through AbstractBaseAction.
    /// </summary>
    public class BabyAction : AbstractBaseAction
    {
        /// <summary>
        /// The litters (cmd "1"): each of the reply's baby_list joins BabyMgr. A puppy claimed (cmd
        /// "2"): the reply's pets_data is the player's new pet (the dto's adoptPetData), and the
        /// puppy of its litter is the player's.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            switch (dto.cmd)
            {
                case "1":
                    Hashtable babyList = dto.GetRecd<Hashtable>("baby_list");
                    if (babyList != null)
                    {
                        foreach (DictionaryEntry entry in babyList)
                        {
                            BabyMgr.i.ParseBabyData(entry.Value as Hashtable);
                        }
                    }
                    break;
                case "2":
                    Adopted(dto as BabyDto);
                    break;
            }
        }

        private void Adopted(BabyDto babyDto)
        {
            if (babyDto == null)
            {
                return;
            }
            Hashtable pets = babyDto.GetRecd<Hashtable>("pets_data");
            if (pets != null)
            {
                foreach (DictionaryEntry entry in pets)
                {
                    PetData petData = PetDataMgr.i.ParsePetData(entry.Value as Hashtable, false);
                    if (petData != null)
                    {
                        babyDto.adoptPetData = petData;
                    }
                }
            }
            BabyData babyData = BabyMgr.i.GetBabyData(babyDto.babyId);
            PetData puppy;
            if (babyData != null && babyData.petsDict.TryGetValue(babyDto.petId.ToString(), out puppy))
            {
                puppy.userId = UserMgr.i.MyUserId;
                puppy.m_UserId = UserMgr.i.strMyUserId;
            }
        }
    }
}
