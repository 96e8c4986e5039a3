/// <summary>
/// The owner of a home on the street: the player whose record it is.
/// </summary>
public class HomeInfoData
{
    public UserData userData;

    public HomeInfoData(UserData userData)
    {
        this.userData = userData;
    }
}
