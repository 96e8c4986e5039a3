/// <summary>
/// Plain holder for one invite entry: user id, index, user data and award index.
/// </summary>
public class InviteItemData
{
	public const int MAX_AWARDS_INDEX = 4;

	public string userId;
	public int index;
	public UserData userData;
	public int getAwardIndex;
}
