/// <summary>
/// Wraps a friend's data and exposes its "id" and "name" entries.
/// </summary>
public class AuthFriendData : DataObject
{

    public AuthFriendData()
    {
    }
    
    public long getThirdPartyId()
    {
        return getLong("id");
    }

    public string getName()
    {
        return getString("name");
    }

}
