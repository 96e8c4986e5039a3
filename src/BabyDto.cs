/*
 * Serializes a BabyDto request; only cmd "2" adds fields, and every other cmd sends just msg and
 * cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

public class BabyDto : BaseDto
{
    public int petId;
    public int babyId;
    public string petName;
    public PetData adoptPetData;

    public override JSONObject GetSendJSONObject() {
        
        //sendDto 服务器接受数据过程
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);

        switch (cmd)
        {
            case "2":   //领养Pets
                sendDto.Add("pets_id", petId);
                sendDto.Add("baby_id", babyId);
                // The pet name is Base64-encoded before sending, so the field holds only Base64
                // text whatever characters the name contains.
                sendDto.Add("pets_name", CommonUtils.Base64Encode(petName));
                break;
        }
        return sendDto;
    }
}
