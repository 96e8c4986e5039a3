/*
 * Serializes InterDto requests. When interData is set, its petId and tPetId overwrite the dto's
 * own fields before the switch, and that change stays on the object. Cmds "2", "3", "4", "7", "10"
 * and "16" read interData directly and take the target pet from interData.tPetData. Cmds "1", "11"
 * to "15" and "17" use the petId and tPetId fields, so they also work with interData left null.
 * Gift cmds need giftData instead.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class InterDto : BaseDto
    {
        public int petId;
        public GiftData giftData;
        public Com.Zalsafen.Game.Data.InterData interData;
        public int addVal;
        public string sendWord;
        public string itemId;
        public string itemIdx;
        public int babyState;
        public int tPetId;
        public string specialParticleItemId;
        public string specialParticleItemIdx;
        public string specialSignItemId;
        public string specialSignItemIdx;

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
            // Without interData, petId and tPetId keep whatever the caller set.
            if (interData != null)
            {
                petId =interData.petId;
                tPetId = interData.tPetId;
            }
            switch (cmd)
            {
                case "1":
                    sendDto.Add("pets_id", petId);
                    break;
                //交会 
                case "2":
                    sendDto.Add("pets_id", interData.petId);
                    // The target id comes from interData.tPetData.m_PetId, not from the tPetId
                    // copied above.
                    sendDto.Add("t_pets_id", interData.tPetData.m_PetId);
                    sendDto.Add("val",addVal);
                    break;
                case "5":
                case "8":
                case "6":
                case "9":
                    // giftData must be set for these four cmds, and only its id is sent.
                    sendDto.Add("id", giftData.id);
                    break;
                case "16":
                case "3":    //拍一拍
                    sendDto.Add("pets_id", interData.petId);
                    sendDto.Add("t_pets_id", interData.tPetData.m_PetId);
                    break;
                case "4":    //回应
                case "7":    //问题
                    sendDto.Add("pets_id", interData.petId);
                    sendDto.Add("t_pets_id", interData.tPetData.m_PetId);
                    sendDto.Add("item_id", itemId);
                    // The message text is Base64-encoded, while itemId goes out plain.
                    sendDto.Add("content", CommonUtils.Base64Encode(sendWord));
                    break;

                //赠送宠物宝宝
                case "10":
                    sendDto.Add("pets_id", interData.petId);
                    sendDto.Add("t_pets_id", interData.tPetData.m_PetId);
                    sendDto.Add("baby", babyState);
                    break;
                case "11":
                case "12":
                    sendDto.Add("pets_id", petId);
                    sendDto.Add("t_pets_id", tPetId);
                    sendDto.Add("baby", babyState);
                    break;
                case "13":
                case "17":
                case "14":
                    sendDto.Add("pets_id", petId);
                    sendDto.Add("t_pets_id", tPetId);
                    // addVal is reused here as baby_rate, while cmd "2" sends it as val.
                    sendDto.Add("baby_rate", addVal);
                    sendDto.Add("item_id", itemId);
                    sendDto.Add("idx", itemIdx);
                    // The particle and sign item pairs are sent alongside the main item for all
                    // three cmds.
                    sendDto.Add("particle_item_id", specialParticleItemId);
                    sendDto.Add("particle_item_idx", specialParticleItemIdx);
                    sendDto.Add("sign_item_id", specialSignItemId);
                    sendDto.Add("sign_item_idx", specialSignItemIdx);
                    break;
                case "15":
                    // Cmd "15" sends only the pet id, as cmd "1" does.
                    sendDto.Add("pets_id", petId);
                    break;
            }
            return sendDto;
        }

    }

}
