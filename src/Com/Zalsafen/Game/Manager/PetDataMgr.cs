using System.Collections;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The pets' records the client knows (the player's and others'), by their keys.
    /// </summary>
    public class PetDataMgr
    {
        private static PetDataMgr _i;

        public static PetDataMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new PetDataMgr();
                }
                return _i;
            }
        }

        private Dictionary<string, PetData> petDict = new Dictionary<string, PetData>();

        /// <summary>
        /// A pet's record from its table (a reply's "pets_data" entry); isCache keeps it here too.
        /// A table that names no pet gives null.
        /// </summary>
        public PetData ParsePetData(Hashtable table, bool isCache)
        {
            if (table == null)
            {
                return null;
            }
            PetData petData = new PetData();
            petData.Parse(table);
            if (petData.m_PetId == 0)
            {
                return null;
            }
            if (isCache)
            {
                AddPetData(petData);
            }
            return petData;
        }

        /// <summary>
        /// Keeps the record, in place of an earlier one of the same pet.
        /// </summary>
        public void AddPetData(PetData petData)
        {
            if (petData != null)
            {
                petDict[petData.PetKey] = petData;
            }
        }

        public void RemovePetData(PetData petData)
        {
            if (petData != null)
            {
                petDict.Remove(petData.PetKey);
            }
        }

        public PetData GetPetData(string key)
        {
            PetData petData;
            if (key != null && petDict.TryGetValue(key, out petData))
            {
                return petData;
            }
            return null;
        }

        public PetData GetPetData(int petId)
        {
            return GetPetData(petId.ToString());
        }
    }
}
