using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "inter" (Global.BindActions, InterLogic); the reply then reaches
    /// the dto's callbacks through AbstractBaseAction.
    /// </summary>
    public class InterAction : AbstractBaseAction
    {
        /// <summary>
        /// A birth (cmd "15"): the mother of pets_id is no longer pregnant.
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
        }
    }
}
