/*
 * Builds FamilyDto requests. id is added from familyId before looking at cmd, so every cmd sends
 * it, listed or not. cmd then adds at most two more keys, and text fields such as names,
 * declarations and content are Base64-encoded. Several cmds add nothing beyond id.
 */
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.UI;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

public class FamilyDto : BaseDto
{
    public List<YxWrapItemData> wrapDatas = new List<YxWrapItemData>();
    public int familyId;
    public string word;
    public int donateMoney;
    public string familyName;
    public string familyDeclaration;
    public FamilyMemRequestType reqMemType;
    public int familyLv;
    public int familyStorageLv;
    public string changePetIds;
    public int count;
    public int toPosition;
    public bool endFresh = false;
    public string itemId;
    public override JSONObject GetSendJSONObject()
    {
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
        // This is added before the switch, so even cmds absent from it, such as "25" or "31",
        // still send id.
        sendDto.Add("id", familyId); 

        switch (cmd)
        {
            case "1":
                sendDto.Add("count", count);
                break;
            // Empty cases such as this one send only msg, cmd and id.
            case "2":
                
                break;
            case "3":
                sendDto.Add("family_name", CommonUtils.Base64Encode(familyName));
                // Cmd "3" sends familyName and familyDeclaration, while cmds "7" and "23" send the
                // same keys filled from word instead.
                sendDto.Add("declaration", CommonUtils.Base64Encode(familyDeclaration));
                break;
            case "4":
                sendDto.Add("content", CommonUtils.Base64Encode(word));
                break;
            case "5":
                break;
            case "6":
                sendDto.Add("donate_money", donateMoney);
                break;
            case "7":
                sendDto.Add("declaration", CommonUtils.Base64Encode(word));
                break;
            case "8":
                
                break;
            case "9":
                sendDto.Add("content", CommonUtils.Base64Encode(word));
                break;
            case "10":
                sendDto.Add("content", CommonUtils.Base64Encode(word));
                break;
            case "11":
                
                break;
            case "12":
                
                break;
            case "13":
                
                break;
            case "14":
                // userId is inherited from BaseDto and goes out as t_user_id.
                sendDto.Add("t_user_id", userId);
                break;
            case "15":
                sendDto.Add("t_user_id", userId);
                // position is an int here, but cmd "26" sends it as a Base64 string from word
                // under the same key.
                sendDto.Add("position", toPosition);
                break;
            case "16":
                sendDto.Add("t_user_id", userId);
                sendDto.Add("position", toPosition);
                break;
            case "17":
                
                break;
            case "18":
                
                break;
            case "19":
                
                break;
            case "20":
                sendDto.Add("t_user_id", userId);
                break;
            case "21":
                sendDto.Add("t_user_id", userId);
                break;
            case "22":
                // familyLv here and familyStorageLv for cmd "27" are sent as plain ints.
                sendDto.Add("level", familyLv);

                break;
            case "23":
                sendDto.Add("family_name", CommonUtils.Base64Encode(word));
                break;
            case "24":
                sendDto.Add("t_user_id", userId);
                break;
            case "26":
                sendDto.Add("position", CommonUtils.Base64Encode(word)); 
                break;
            case "27":
                sendDto.Add("storage_level", familyStorageLv);
                break;
            case "28":
                // donateMoney doubles as contribution_limit, while cmd "6" sends it as
                // donate_money.
                sendDto.Add("contribution_limit", donateMoney);
                break;
            case "29":
                break;
            case "30":
                // changePetIds is sent as the raw string under pets_id.
                sendDto.Add("pets_id", changePetIds);
                break;
            case "32":
                break;
            case "33":
                break;
            case "34":
                // itemId is sent unencoded, unlike the text fields.
                sendDto.Add("item_id", itemId);
                break;
        }

        return sendDto;
    }
}
