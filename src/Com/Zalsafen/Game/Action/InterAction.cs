using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "inter" (Global.BindActions, InterLogic); the reply then reaches
    /// the dto's callbacks through AbstractBaseAction.
    /// </summary>
    public class InterAction : AbstractBaseAction
    {
        /// <summary>
        /// A birth (cmd "15"): the mother of pets_id is no longer pregnant. An interaction of
        /// cfg_inter between pets_id and t_pets_id (InterUI): the mood of both changes by the
        /// reply's val, and the interaction's tip (if it has one) tells it, with the other pet and the
        /// words sent.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            if (dto.cmd == "15")
            {
                PetData mother = PetDataMgr.i.GetPetData(dto.GetRecd<int>("pets_id"));
                if (mother != null)
                {
                    mother.IsConceive = false;
                    mother.babyTime = 0;
                }
            }
            InterItem inter = InterMgr.i.GetInter(dto.cmd);
            PetData pet = PetDataMgr.i.GetPetData(dto.GetRecd<int>("pets_id"));
            PetData tPet = PetDataMgr.i.GetPetData(dto.GetRecd<int>("t_pets_id"));
            if (inter == null || pet == null || tPet == null)
            {
                return;
            }
            int val = dto.GetRecd<int>("val");
            pet.m_emotion.mValue += val;
            tPet.m_emotion.mValue += val;
            if (inter.tip.Length > 0)
            {
                TipMgr.i.Alert(string.Format(inter.tip, tPet.m_NickName, dto.GetRecd<string>("content").Base64Decode(), val));
            }
        }
    }
}
