/// <summary>
/// Update categories with no None member; Complete is 0 and therefore the default.
/// </summary>
public enum UpdateType {
    Complete,
    Currencies,
    Challenges,
    Profile,
    Nickname,
    Avatar,
    Email,
    Password
}
