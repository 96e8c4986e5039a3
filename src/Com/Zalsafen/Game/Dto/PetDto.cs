using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Pet requests (msg "pets", PetLogic): cmd "1" tells the server a pet's care values (petData),
    /// "2" that the pet starts to sleep its sickness off, "3" adopts a pet by an adoption code, "4"
    /// releases the pets of petIds (their ids joined by '_'), "5" pays to keep all the pets.
    /// </summary>
    public class PetDto : BaseDto
    {
        public int petId;
        public string petIds;
        public string adoptCode;
        public PetData petData;

        public PetDto()
        {
            msg = "pets";
        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1":
                    sendDto.Add("pets_id", petData.m_PetId);
                    sendDto.Add("eat", petData.m_eat.mValue);
                    sendDto.Add("drink", petData.m_drink.mValue);
                    sendDto.Add("clean", petData.m_clean.mValue);
                    sendDto.Add("emotion", petData.m_emotion.mValue);
                    sendDto.Add("health", petData.m_health.mValue);
                    break;
                case "2":
                    sendDto.Add("pets_id", petId);
                    break;
                case "3":
                    sendDto.Add("adopt_code", adoptCode);
                    break;
                case "4":
                    sendDto.Add("pets_ids", petIds);
                    break;
            }
            return sendDto;
        }
    }
}
