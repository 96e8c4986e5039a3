/// <summary>
/// One time limit a listing can be put up for (xml/marketFee): id is what the listing sends, time the
/// hours it stays up, feeType (ResourceTypeEnums) and feeCount what putting it up costs.
/// </summary>
public class TradeFeeData
{
    public int id;
    public int time;
    public int feeType;
    public int feeCount;
}
