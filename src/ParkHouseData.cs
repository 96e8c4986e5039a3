/// <summary>
/// One lobby room of the park, from parkLobbyHouseCfg (ParkLobbyHousePrototypeTable).
/// </summary>
public class ParkHouseData
{
    public int id;
    public string zone;
    public int serverId;
    public string serverIP;
    public int port;
    public string name;
    public int maxNumberNoneVip;
    public int maxNumberVip;
    public bool isDefOpen;
}
