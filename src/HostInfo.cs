/// <summary>
/// Pairs an IP address string with a port number.
/// </summary>
public class HostInfo
{
	public string ip;
	public int port;
}
