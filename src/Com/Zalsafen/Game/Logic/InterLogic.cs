using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The requests between the player's pet and another pet (InterDto, msg "inter").
    /// </summary>
    public class InterLogic : ABaseLogic
    {
        /// <summary>
        /// The interaction of dto.cmd between the two pets (dto.interData): a pat ("3"), a question
        /// with words ("7").
        /// </summary>
        public void Inter(InterDto dto)
        {
            dto.msg = "inter";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Asks the other player for a baby of the two pets (dto.interData), with who chooses the
        /// first puppy (dto.babyState).
        /// </summary>
        public void SenBabyReq(InterDto dto)
        {
            dto.msg = "inter";
            dto.cmd = "10";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// The pregnant pet of dto.petId gives birth; the reply's baby_data is the litter.
        /// </summary>
        public void BirthBaby(InterDto dto)
        {
            dto.msg = "inter";
            dto.cmd = "15";
            SendHTTPRequest(dto);
        }
    }
}
