using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "family" (Global.BindActions, FamilyLogic): the player's family
    /// ("family_data", with its members) goes to FamilyMgr, an upgrade raises the level it was asked
    /// from, and the money and bag a reply brings are kept, before the dto's callbacks run through
    /// AbstractBaseAction.
    /// </summary>
    public class FamilyAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            FamilyDto fdto = dto.ParseDto<FamilyDto>();
            Hashtable familyData = dto.GetRecd<Hashtable>("family_data");
            if (familyData != null)
            {
                FamilyMgr.i.ParseMyFamilyInfoData(familyData, fdto);
            }
            // The screens read the money the reply leaves (a harvest's bones) in their callbacks.
            Hashtable moneyData = dto.GetRecd<Hashtable>("money_data");
            if (moneyData != null)
            {
                UserMgr.i.MyUserData.FreshMoney(moneyData);
            }
            Hashtable bagData = dto.GetRecd<Hashtable>("bag_data");
            if (bagData != null)
            {
                BagMgr.i.ParseDataAndAddItem(bagData, UserMgr.i.strMyUserId, false, true, false);
            }
            FamilyInfoData infoData = FamilyMgr.i.GetMyFamilyInfoData();
            if (infoData == null || familyData != null)
            {
                return;
            }
            switch (dto.cmd)
            {
                case "22":
                    infoData.familyLv = fdto.familyLv + 1;
                    break;
                case "27":
                    infoData.storageLv = fdto.familyStorageLv + 1;
                    break;
                case "29":
                    FamilyMemData mem = FamilyMgr.i.GetMyFamilyMem();
                    string dueTime = dto.GetRecd<string>("storage_due_time");
                    if (mem != null && dueTime != null)
                    {
                        mem.storageDueTimeStr = dueTime;
                    }
                    break;
            }
        }
    }
}
