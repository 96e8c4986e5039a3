using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// A litter born to two players' pets, from a reply's "baby_data" (BabyMgr.ParseBabyData): its
    /// puppies by their keys, and the player with the first choice. Each player claims one puppy
    /// (SelectPetUI, InputPetNameUI): the first chooser first, then the other one.
    /// </summary>
    public class BabyData
    {
        public int babyId;

        /// <summary>
        /// The player who chooses first.
        /// </summary>
        public int firstUserId;

        /// <summary>
        /// The puppies, by their keys; a puppy that was claimed has its new owner's user id.
        /// </summary>
        public Dictionary<string, PetData> petsDict = new Dictionary<string, PetData>();

        /// <summary>
        /// The player has the first choice.
        /// </summary>
        public bool IsMyFirst
        {
            get { return firstUserId == UserMgr.i.MyUserId; }
        }

        /// <summary>
        /// The player has claimed a puppy of the litter already.
        /// </summary>
        public bool IsMyAdopted
        {
            get
            {
                foreach (PetData petData in petsDict.Values)
                {
                    if (petData.userId == UserMgr.i.MyUserId)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// It is the player's turn: they have not claimed a puppy, a puppy is left, and either they
        /// choose first or the first chooser has claimed theirs.
        /// </summary>
        public bool CanChoose
        {
            get
            {
                if (IsMyAdopted)
                {
                    return false;
                }
                List<PetData> valid = GetValidPetDatas();
                if (valid.Count == 0)
                {
                    return false;
                }
                return IsMyFirst || valid.Count < petsDict.Count;
            }
        }

        /// <summary>
        /// The puppies nobody has claimed.
        /// </summary>
        public List<PetData> GetValidPetDatas()
        {
            List<PetData> valid = new List<PetData>();
            foreach (PetData petData in petsDict.Values)
            {
                if (petData.userId == 0)
                {
                    valid.Add(petData);
                }
            }
            return valid;
        }

        public void Parse(Hashtable table)
        {
            babyId = table.GetVal<int>("baby_id");
            firstUserId = table.GetVal<int>("first_user_id");
            petsDict.Clear();
            Hashtable pets = table.GetVal<Hashtable>("pets_data");
            if (pets != null)
            {
                foreach (DictionaryEntry entry in pets)
                {
                    PetData petData = PetDataMgr.i.ParsePetData(entry.Value as Hashtable, false);
                    if (petData != null)
                    {
                        petsDict[petData.PetKey] = petData;
                    }
                }
            }
        }
    }
}
