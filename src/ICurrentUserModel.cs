/// <summary>
/// The signed-in user's sections and account fields, as CurrentUserModel exposes them.
/// </summary>
public interface ICurrentUserModel {
	UserAchievements Achievements { get; set; }
	UserCurrency currency { get; set; }
	UserChallenges challenges { get; set; }
	UserProfile profile { get; set; }
	UserInApp InApp { get; set; }
	string Nickname { get; set; }
	string Email { get; set; }
	string Password { get; set; }
	long FacebookID { get; set; }
}
