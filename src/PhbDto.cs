using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A ranking request (msg "phb", PhbLogic, PhbAction): the ranking type (1 level, 2 coins,
/// 3 popularity, 4 care, 5 beauty cup, as PhbData reads them) and the row to start from.
/// isMust asks the server even when the ranking is already held: it asks for the rows after those
/// held ("ask for more").
/// </summary>
public class PhbDto : BaseDto
{
    public int type;
    public bool isMust;

    /// <summary>
    /// The index of the first row asked for (PhbLogic sets it).
    /// </summary>
    public int start;

    public override JSONObject GetSendJSONObject()
    {
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
        sendDto.Add("type", type);
        sendDto.Add("start", start);
        return sendDto;
    }
}
