using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The pets' requests (PetDto); PetAction applies their replies.
    /// </summary>
    public class PetLogic : ABaseLogic
    {
        /// <summary>
        /// Tells the server the pet's care values; the reply brings its health back (a pet whose
        /// health is full again is well).
        /// </summary>
        public void Fresh(PetData petData)
        {
            if (petData == null)
            {
                return;
            }
            PetDto dto = dtoMgr.GetDto<PetDto>();
            dto.petData = petData;
            dto.msg = "pets";
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// The sick pet of dto.petId starts to sleep its sickness off.
        /// </summary>
        public void SendSickSleep(PetDto dto)
        {
            dto.msg = "pets";
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Adopts the pet of dto.adoptCode; the reply's pets_data is the new pet.
        /// </summary>
        public void ReqAdopt(PetDto dto)
        {
            dto.msg = "pets";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Releases the pets of dto.petIds.
        /// </summary>
        public void RecyclePet(PetDto dto)
        {
            dto.msg = "pets";
            dto.cmd = "4";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Pays to keep all the pets (the bones are taken off by the caller).
        /// </summary>
        public void RespitePet(PetDto dto)
        {
            dto.msg = "pets";
            dto.cmd = "5";
            SendHTTPRequest(dto);
        }
    }
}
