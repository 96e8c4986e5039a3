using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "phb" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class PhbAction : AbstractBaseAction
    {
        /// <summary>
        /// A ranking's rows and the player's rank are kept in PhbMgr by ranking type.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            PhbDto phbDto = dto as PhbDto;
            if (phbDto != null)
            {
                PhbMgr.i.ParseRecord(phbDto.type, phbDto.start, dto.resposeJSON);
            }
        }
    }
}
