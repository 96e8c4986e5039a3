using Com.Zalsafen.Common.Logic;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The family's requests (msg "family", FamilyAction), each with the family id (FamilyDto): the
    /// player's family, its upgrades, its pet storage, its tree and its shop.
    /// </summary>
    public class FamilyLogic : ABaseLogic
    {
        private void Send(FamilyDto dto, string cmd)
        {
            dto.msg = "family";
            dto.cmd = cmd;
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// The player's family with its members ("family_data", "mem_data").
        /// </summary>
        public void GetMyFamilyInfo(FamilyDto dto)
        {
            Send(dto, "2");
        }

        /// <summary>
        /// Raises the family from its level (FamilyDto.familyLv) to the next.
        /// </summary>
        public void UpgrateFamily(FamilyDto dto)
        {
            Send(dto, "22");
        }

        /// <summary>
        /// Raises the pet storage from its level (FamilyDto.familyStorageLv) to the next.
        /// </summary>
        public void UpgrateFamilyStorage(FamilyDto dto)
        {
            Send(dto, "27");
        }

        /// <summary>
        /// Sets the contribution a member needs to use the storage (FamilyDto.donateMoney).
        /// </summary>
        public void SetUseStorageLimit(FamilyDto dto)
        {
            Send(dto, "28");
        }

        /// <summary>
        /// Opens the storage again once its time is over.
        /// </summary>
        public void OpenStorage(FamilyDto dto)
        {
            Send(dto, "29");
        }

        /// <summary>
        /// Stores or takes out the pets of FamilyDto.changePetIds ("petId_store" pairs).
        /// </summary>
        public void SaveStoragePets(FamilyDto dto)
        {
            Send(dto, "30");
        }

        public void WaterTree(FamilyDto dto)
        {
            Send(dto, "32");
        }

        public void HarvestTree(FamilyDto dto)
        {
            Send(dto, "33");
        }

        /// <summary>
        /// Buys the family shop's item FamilyDto.itemId.
        /// </summary>
        public void BuyItem(FamilyDto dto)
        {
            Send(dto, "34");
        }
    }
}
