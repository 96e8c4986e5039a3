using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.UI;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// Family clan requests; every command carries the family id, even where it adds nothing else.
/// </summary>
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
        JSONObject gameUserMsg = CommonTool.GenJSONObject(msg, cmd);
        // Added before the switch so all commands, including the empty ones, carry the family id.
        gameUserMsg.Add("id", familyId); 

        switch (cmd)
        {
            case "1":
                gameUserMsg.Add("count", count);
                break;
            case "2":
                
                break;
            case "3":
                // Free text (names, declarations, messages) is Base64-encoded so any characters
                // survive the JSON message.
                gameUserMsg.Add("family_name", CommonUtils.Base64Encode(familyName));
                gameUserMsg.Add("declaration", CommonUtils.Base64Encode(familyDeclaration));
                break;
            case "4":
                gameUserMsg.Add("content", CommonUtils.Base64Encode(word));
                break;
            case "5":
                break;
            case "6":
                gameUserMsg.Add("donate_money", donateMoney);
                break;
            case "7":
                gameUserMsg.Add("declaration", CommonUtils.Base64Encode(word));
                break;
            case "8":
                
                break;
            case "9":
                gameUserMsg.Add("content", CommonUtils.Base64Encode(word));
                break;
            case "10":
                gameUserMsg.Add("content", CommonUtils.Base64Encode(word));
                break;
            case "11":
                
                break;
            case "12":
                
                break;
            case "13":
                
                break;
            case "14":
                // For member commands userId is sent as t_user_id, the member the action applies
                // to.
                gameUserMsg.Add("t_user_id", userId);
                break;
            case "15":
                gameUserMsg.Add("t_user_id", userId);
                // Commands 15 and 16 send the same fields; the server tells them apart by cmd
                // alone.
                gameUserMsg.Add("position", toPosition);
                break;
            case "16":
                gameUserMsg.Add("t_user_id", userId);
                gameUserMsg.Add("position", toPosition);
                break;
            case "17":
                
                break;
            case "18":
                
                break;
            case "19":
                
                break;
            case "20":
                gameUserMsg.Add("t_user_id", userId);
                break;
            case "21":
                gameUserMsg.Add("t_user_id", userId);
                break;
            case "22":
                gameUserMsg.Add("level", familyLv);

                break;
            case "23":
                gameUserMsg.Add("family_name", CommonUtils.Base64Encode(word));
                break;
            case "24":
                gameUserMsg.Add("t_user_id", userId);
                break;
            case "26":
                // The position field carries Base64 text from word here, not the numeric
                // toPosition used by commands 15 and 16.
                gameUserMsg.Add("position", CommonUtils.Base64Encode(word)); 
                break;
            case "27":
                gameUserMsg.Add("storage_level", familyStorageLv);
                break;
            case "28":
                gameUserMsg.Add("contribution_limit", donateMoney);
                break;
            case "29":
                break;
            case "30":
                // changePetIds is passed through as one pre-built string of pet ids.
                gameUserMsg.Add("pets_id", changePetIds);
                break;
            case "32":
                break;
            case "33":
                break;
            case "34":
                gameUserMsg.Add("item_id", itemId);
                break;
        }

        return gameUserMsg;
    }
}
